// HOST STAND-IN (not part of the product): under .NET, Message.GetReaderAtBodyContents() returns a
// reader already on the first body element, so reader.ReadOuterXml() gives the body. Mono's reader
// starts in ReadState.Initial and ReadOuterXml() gives "". AspNetCompatInspector hands the service's
// inspectors the request wrapped in this message (and its buffered copies likewise), whose body
// reader is moved to content first, as .NET's is.
using System.ServiceModel.Channels;
using System.Xml;

namespace AspNetCompatHost
{
    public class PositionedBodyMessage : Message
    {
        readonly Message inner;

        public PositionedBodyMessage(Message inner)
        {
            this.inner = inner;
        }

        public override MessageHeaders Headers { get { return inner.Headers; } }
        public override MessageProperties Properties { get { return inner.Properties; } }
        public override MessageVersion Version { get { return inner.Version; } }
        public override bool IsEmpty { get { return inner.IsEmpty; } }
        public override bool IsFault { get { return inner.IsFault; } }

        protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
        {
            inner.WriteBodyContents(writer);
        }

        protected override XmlDictionaryReader OnGetReaderAtBodyContents()
        {
            XmlDictionaryReader reader = inner.GetReaderAtBodyContents();
            if (reader.ReadState == ReadState.Initial)
                reader.MoveToContent();
            return reader;
        }

        protected override MessageBuffer OnCreateBufferedCopy(int maxBufferSize)
        {
            return new PositionedBodyMessageBuffer(inner.CreateBufferedCopy(maxBufferSize));
        }

        protected override void OnClose()
        {
            inner.Close();
        }
    }

    public class PositionedBodyMessageBuffer : MessageBuffer
    {
        readonly MessageBuffer inner;

        public PositionedBodyMessageBuffer(MessageBuffer inner)
        {
            this.inner = inner;
        }

        public override int BufferSize { get { return inner.BufferSize; } }

        public override void Close()
        {
            inner.Close();
        }

        public override Message CreateMessage()
        {
            return new PositionedBodyMessage(inner.CreateMessage());
        }
    }
}
