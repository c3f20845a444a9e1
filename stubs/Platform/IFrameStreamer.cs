// Stands in for the FrameStreamer interfaces: the service contract and its packets.
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zentevik.PmsNm.Interfaces.FrameStreamer
{
    [ServiceContract]
    public interface IFrameStreamer
    {
        [OperationContract]
        bool SendFrameMetaPacket(FrameMetaPacket metaPacket);

        [OperationContract]
        bool SendFramePackets(FramePacket[] framePackets, bool isLastSetOfPackets);

        [OperationContract]
        bool SendCancellationRequest();
    }

    [DataContract]
    public class FrameMetaPacket
    {
        [DataMember]
        public int FrameCount { get; set; }
    }

    [DataContract]
    public class FramePacket
    {
        [DataMember]
        public int FrameNumber { get; set; }

        [DataMember]
        public byte[] Data { get; set; }
    }
}
