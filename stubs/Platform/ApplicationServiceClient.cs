// Stands in for the platform's ApplicationServiceClient: a WCF channel over BasicHttpBinding.
using System.ServiceModel;

namespace Zentevik.PmsMip.Public.Applications.ServiceToolkit
{
    public class ApplicationServiceClient<T>
    {
        private readonly ChannelFactory<T> factory = new ChannelFactory<T>(new BasicHttpBinding());
        private ICommunicationObject channel;

        public bool IsConnected
        {
            get { return channel != null && channel.State == CommunicationState.Opened; }
        }

        public T Connect(EndpointAddress location)
        {
            var proxy = factory.CreateChannel(location);
            channel = (ICommunicationObject)proxy;
            channel.Open();
            return proxy;
        }

        public void Disconnect()
        {
            if (channel.State == CommunicationState.Faulted)
            {
                channel.Abort();
            }
            else
            {
                channel.Close();
            }
        }
    }
}
