/*
 * A generic view model that wraps an item of type T with a nullable checked state. Both setters go
 * through the inherited Set helper, and the explicit IHaveItem.Item exposes the same item untyped.
 */
namespace ZALNETRO.MVVM.Infrastructure
{
    using MVVM.ViewModel;
    using Ninject.Extensions.Logging;
    using System.Linq.Expressions;

    public class CheckableItemViewModel<T> : CommonViewModel, ICheckableItemViewModel, IHaveItem
    {
        #region Fields

        private T _item;
        /// <summary>
        /// The field is nullable, so a third, indeterminate state is possible; it starts as false
        /// (unchecked).
        /// </summary>
        protected bool? _isChecked = false;

        #endregion

        #region Properties

        public virtual bool? IsChecked
        {
            get
            {
                return _isChecked;
            }

            set
            {
                Set(() => IsChecked, ref _isChecked, value);
            }
        }

        public T Item
        {
            get
            {
                return _item;
            }

            set
            {
                Set(() => Item, ref _item, value);
            }
        }

        /// <summary>
        /// Returns the typed Item as object, which boxes it when T is a value type.
        /// </summary>
        object IHaveItem.Item
        {
            get
            {
                return Item;
            }
        }

        #endregion

        public CheckableItemViewModel(T item, ILogger logger):base(logger)
        {
            // The value is assigned through the property, so construction also runs Set.
            Item = item;
        }
    }
}
