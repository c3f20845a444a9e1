// Stands in for the processing service's ProcessingServiceConfiguration: builds service addresses.
namespace Zentevik.PmsMip.Private.ProcessingService.Base.Utilities
{
    public static class ProcessingServiceConfiguration
    {
        public static string CreateUri(string servletUrl, string serviceName)
        {
            return servletUrl.TrimEnd('/') + "/" + serviceName.TrimStart('/');
        }
    }
}
