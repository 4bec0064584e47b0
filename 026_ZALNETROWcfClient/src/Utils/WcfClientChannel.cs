using System;
using System.ServiceModel;

namespace ZALNETRO.WcfClient.Utils
{
    /// <summary>
    ///     Инкапсулирует канал WCF-клиента
    /// </summary>
    /// <typeparam name="TChannel">Тип канала</typeparam>
    internal class WcfClientChannel<TChannel> : WcfClientChannel<TChannel, ChannelFactory<TChannel>>
    {
        /// <summary>
        ///     Создает экземпляр класса <see cref="WcfClientChannel{TChannel}" />
        /// </summary>
        public WcfClientChannel()
            : base(() => new ChannelFactory<TChannel>("*"))
        {
        }
    }

    /// <summary>
    ///     Инкапсулирует дуплексный канал WCF-клиента
    /// </summary>
    /// <typeparam name="TChannel">Тип канала</typeparam>
    internal class DuplexWcfClientChannel<TChannel> : WcfClientChannel<TChannel, DuplexChannelFactory<TChannel>>
    {
        /// <summary>
        ///     Создает экземпляр класса <see cref="DuplexWcfClientChannel{TChannel}" />
        /// </summary>
        /// <param name="callbackInstance">Экземпляр обработчика событий</param>
        public DuplexWcfClientChannel(Object callbackInstance)
            : base(() => new DuplexChannelFactory<TChannel>(callbackInstance, "*"))
        {
        }
    }
}
