/*
 * Forwards frame metadata, frame packets and cancellation requests to a remote frame streamer
 * service through one shared static connection. ServletUrl must be set first: setting it builds
 * the service address from the URL plus a fixed suffix and replaces the connection client, and
 * both send methods refuse to run while the URL is null or empty. GetClient reuses the cached
 * proxy while the connection is up and reconnects otherwise. The last packet batch and a
 * cancellation close the connection after the call. Failures are logged and reported as false.
 */
using System;
using Zentevik.PmsMip.Public.Applications.ServiceToolkit;
using Zentevik.PmsMip.Public.Viewing.Foundation.Utilities.Models;
using Zentevik.PmsNm.Generic.Utilities;
using Zentevik.PmsNm.Interfaces.FrameStreamer;
using Zentevik.PmsMip.Private.ProcessingService.Base.Utilities;

namespace Zentevik.PmsSpect.Private.Services.FrameStreamerWrapper
{
    public class FrameStreamerServiceClient : ApplicationServiceClient<IFrameStreamer>
    {

    }

    public static class FrameStreamerWrapper
    {
        /// <summary>
        /// Appended to ServletUrl by CreateUri to form the full service address.
        /// </summary>
        private const string uriSuffix = "FrameStreamerService";
        private static Uri serviceUri;
        private static ServiceLocationModel serviceLocationModel;
        /// <summary>
        /// Owns the connection; replaced each time ServletUrl is set, used by GetClient to connect
        /// and by the send methods to disconnect.
        /// </summary>
        private static FrameStreamerServiceClient frameStreamerClient;
        private static string servletUrl;
        /// <summary>
        /// Proxy from the latest Connect call, shared by all methods and kept across calls until
        /// GetClient reconnects.
        /// </summary>
        private static IFrameStreamer client;

        /// <summary>
        /// Gets or sets the Service URL.
        /// </summary>
        /// <value>The service URL.</value>
        public static string ServletUrl
        {
            get { return servletUrl; }
            set
            {
                servletUrl = value;
                // Rebuilds the address and connection client on every assignment, so setting the
                // same URL again still drops an open connection.
                CreateClientInstance();
            }
        }
        /// <summary>
        /// Sends the frame meta packet.
        /// </summary>
        /// <param name="metaPacket">The meta packet.</param>
        /// <returns>True if operation succeeded else false.</returns>
        public static bool SendFrameMetaPacket(FrameMetaPacket metaPacket)
        {
            if(metaPacket == null)
            {
                LogUtil.LogInfo(LogEvent.FrameStreamerWrapperEvent,
                    "The params to SendFrameMetaPacket are not valid. Retuning.");
                return false;
            }
            // An empty URL means no service address or connection client has been set up, so no
            // call is attempted.
            if (string.IsNullOrEmpty(ServletUrl))
            {
                LogUtil.LogInfo(LogEvent.FrameStreamerWrapperEvent, "The service url for the FrameStreamerService is not set.");
                return false;
            }
            try
            {
                client = GetClient();
                if (client != null)
                {
                    return client.SendFrameMetaPacket(metaPacket);
                }
                LogUtil.LogInfo(LogEvent.FrameStreamerWrapperEvent, "IFrameStreamer instance can't be created. Returning without service call.");

            }
            catch (Exception exception)
            {
                // Exceptions from connecting or from the service call are logged and turned into a
                // false result instead of being rethrown.
                LogUtil.LogFatalError(LogEvent.FrameStreamerWrapperEvent, exception.Message + exception.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Sends the frame packets.
        /// </summary>
        /// <param name="framePackets">The frame packets.</param>
        /// <param name="isLastSetOfPackets">if set to <c>true</c> [is last set of packets].</param>
        /// <returns>True if operation succeeded else false.</returns>
        public static bool SendFramePackets(FramePacket[] framePackets, bool isLastSetOfPackets)
        {
            if (framePackets == null)
            {
                LogUtil.LogInfo(LogEvent.FrameStreamerWrapperEvent,
                    "The params to SendFramePackets are not valid. Retuning.");
                return false;
            }
            if (string.IsNullOrEmpty(ServletUrl))
            {
                LogUtil.LogInfo(LogEvent.FrameStreamerWrapperEvent, "The service url for the FrameStreamerService is not set.");
                return false;
            }
            try
            {
                client = GetClient();

                if (client != null)
                {
                    var result = client.SendFramePackets(framePackets, isLastSetOfPackets);
                    // After the final batch the connection is closed, so the next send reconnects
                    // through GetClient.
                    if (isLastSetOfPackets)
                    {
                        frameStreamerClient.Disconnect();
                    }
                    return result;
                }
                LogUtil.LogInfo(LogEvent.FrameStreamerWrapperEvent, "IFrameStreamer instance can't be created. Returning without service call.");

            }
            catch (Exception exception)
            {
                LogUtil.LogFatalError(LogEvent.FrameStreamerWrapperEvent, exception.Message + exception.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Gets the client.
        /// </summary>
        /// <returns>Instance of IFrameStreamer client</returns>
        private static IFrameStreamer GetClient()
        {
            // Reconnects when no proxy exists yet or the connection has dropped, for example after
            // SendFramePackets closed it for the last batch; frameStreamerClient and
            // serviceLocationModel come from CreateClientInstance, so ServletUrl must have been
            // set.
            if (client == null || !frameStreamerClient.IsConnected)
            {
                client = frameStreamerClient.Connect(serviceLocationModel.DataObject);
            }
            return client;
        }

        /// <summary>
        /// Sends the cancellation request.
        /// </summary>
        /// <returns>True if operation succeeded else false.</returns>
        public static bool SendCancellationRequest()
        {
            try
            {
                client = GetClient();

                if (client != null)
                {
                    var result = client.SendCancellationRequest();
                    // The connection is closed whatever the service returned, so a later send
                    // starts a fresh connection.
                    frameStreamerClient.Disconnect();
                    return result;
                }
                LogUtil.LogInfo(LogEvent.FrameStreamerWrapperEvent, "IFrameStreamer instance can't be created. Returning without service call.");

            }
            catch (Exception exception)
            {
                LogUtil.LogFatalError(LogEvent.FrameStreamerWrapperEvent, exception.Message + exception.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Creates the wcf client instance.
        /// </summary>
        private static void CreateClientInstance()
        {
            serviceUri = new Uri(ProcessingServiceConfiguration.CreateUri(ServletUrl, uriSuffix));
            serviceLocationModel = ServiceLocationModel.FromUri(serviceUri);
            // Closes the previous connection before replacing the client so it is not left open.
            if (frameStreamerClient != null && frameStreamerClient.IsConnected)
            {
                frameStreamerClient.Disconnect();
            }
            // GetClient connects this client through Connect on the next send.
            frameStreamerClient = new FrameStreamerServiceClient();
        }
    }
}
