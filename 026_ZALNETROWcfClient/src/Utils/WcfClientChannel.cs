using System;
using System.ServiceModel;
using ZALNETRO.Infrastructure.Threading;
using ZALNETRO.Utils.Text;

namespace ZALNETRO.WcfClient.Utils
{
    /// <summary>
    ///     Инкапсулирует канал WCF-клиента
    /// </summary>
    /// <typeparam name="TChannel">Тип канала</typeparam>
    /// <typeparam name="TChannelFactory">Тип фабрики каналов</typeparam>
    internal abstract class WcfClientChannel<TChannel, TChannelFactory> : Latch
                                                                            where TChannelFactory : ChannelFactory<TChannel>
    {
        /// <summary>
        ///     Создает экземпляр класса <see cref="WcfClientChannel{TChannel, TChannelFactory}" />
        /// </summary>
        /// <param name="createChannelFactory">Функция создания фабрики каналов</param>
        protected WcfClientChannel(Func<TChannelFactory> createChannelFactory)
            : base(() =>
                   {
                       // The factory is built inside this delegate rather than in the constructor,
                       // so nothing is created until the base class calls it, and each call builds
                       // a new factory. The derived classes pass the endpoint name "*", which WCF
                       // resolves to the client endpoint configured for TChannel's contract; a
                       // missing configuration fails at this call.
                       TChannelFactory channelFactory = createChannelFactory();

                       // Only the channel is returned; this code keeps no reference to the
                       // factory.
                       return channelFactory.CreateSaveChannel();
                   })
        {
        }
    }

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
