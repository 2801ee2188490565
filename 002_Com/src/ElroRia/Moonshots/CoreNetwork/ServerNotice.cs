using SilentOrbit.ProtocolBuffers;
using UnityEngine;

namespace ElroRia.Moonshots.CoreNetwork
{
    /// <summary>
    /// Base of every notice the server pushes: the body is decoded as T and handed to
    /// ProcessNotice.
    /// </summary>
    public abstract class ServerNotice<T> : IServerNotice where T : IProtoBuf, new()
    {
        protected ServerNotice(int messageId)
        {
            MessageId = messageId;
        }

        public int MessageId { get; private set; }

        public void ProcessResponse(byte[] data)
        {
            T notice = new T();
            notice.ToObject(data);
            ProcessNotice(notice);
        }

        public abstract void ProcessNotice(T notice);

        public virtual void ProcessMockResponse()
        {
        }

        protected void LogNotice(T notice)
        {
            Debug.Log(string.Format("Notice {0} ({1})", notice.GetType().Name, MessageId));
        }
    }
}
