// Stands in for the platform's ServiceLocationModel: where a service is reached.
using System.ServiceModel;

namespace Zentevik.PmsMip.Public.Viewing.Foundation.Utilities.Models
{
    public class ServiceLocationModel
    {
        public EndpointAddress DataObject { get; private set; }

        public static ServiceLocationModel FromUri(Uri uri)
        {
            return new ServiceLocationModel { DataObject = new EndpointAddress(uri) };
        }
    }
}
