// Stands in for the platform's BaseLogEvent: a log event with an id and a name.
namespace Zentevik.PmsMip.Private.Base.Utilities.Logging
{
    public class BaseLogEvent
    {
        public int Oid { get; private set; }

        public string Name { get; private set; }

        public BaseLogEvent Init(int oid, int index, string name)
        {
            Oid = oid;
            Name = name;
            return this;
        }
    }
}
