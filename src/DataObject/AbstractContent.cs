/*
 * Holds the routing ids, a password and a compression flag for a piece of content, and writes them
 * with a BinaryWriter. The header and the body are written by separate methods, so the caller sets
 * their order. copyConnection copies the routing ids from other content, and copyFrom adds that
 * content's password.
 */
using System;
using System.IO;
using System.Text;
using DataObject;
using UnityEngine;

namespace DataObject
{
    [Serializable]
    public class AbstractContent : IContent
    {
        private Guid uuid;
        private long topicId;
        private long eventId;
        private int commandId;
        private bool compressed = false;
        private string passwordForEncryption;

        /// <summary>
        /// Writes only the compressed flag, as one byte; deserialize reads it back from the same
        /// position.
        /// </summary>
        public virtual void serialize(System.IO.BinaryWriter writer)
        {
            writer.Write(compressed);
        }

        /// <summary>
        /// Writes topicId and eventId as 8 bytes each and commandId as 4, for 20 bytes in all; the
        /// uuid is not written.
        /// </summary>
        public void serializeHeader(System.IO.BinaryWriter writer)
        {
            writer.Write(topicId);
            writer.Write(eventId);
            writer.Write(commandId);
        }

        /// <summary>
        /// This overload is chosen when the reader's static type is BinaryReader2; both overloads
        /// read the same single flag.
        /// </summary>
        public virtual void deserialize(BinaryReader2 reader)
        {
            compressed = reader.ReadBoolean();
        }

        public virtual void deserialize(System.IO.BinaryReader reader)
        {
            compressed = reader.ReadBoolean();
        }

        public virtual void copyFrom(IContent content)
        {
            copyConnection(content);
            passwordForEncryption = content.getPassword();
        }

        /// <summary>
        /// Copies the uuid and the routing ids, but not the password.
        /// </summary>
        public virtual void copyConnection(IContent content)
        {
            uuid = content.getUUID();
            topicId = content.getTopicId();
            eventId = content.getEventId();
            commandId = content.getCommandId();
        }

        public int getMaxDataSize()
        {
            return 0;
        }

        public string getPassword()
        {
            return passwordForEncryption;
        }

        public System.Guid getUUID()
        {
            return uuid;
        }

        public void setUUID(System.Guid value)
        {
            this.uuid = value;
        }

        public long getTopicId()
        {
            return topicId;
        }

        public void setTopic(long topic)
        {
            this.topicId = topic;
        }

        public long getEventId()
        {
            return eventId;
        }

        public void setEventId(long value)
        {
            this.eventId = value;
        }

        public int getCommandId()
        {
            return commandId;
        }

        public void setCommandId(int value)
        {
            this.commandId = value;
        }

        public void putString(string value, BinaryWriter writer)
        {
            // Writes the UTF-8 byte count as a 4-byte int and then the bytes themselves. This
            // differs from BinaryWriter.Write(string), which uses a variable-length prefix, so a
            // reader must match this layout. A null value throws in GetBytes.
            byte[] buffer = Encoding.UTF8.GetBytes(value);
            writer.Write((int)buffer.Length);
            writer.Write(buffer);
        }

        public virtual IContent NewInstance()
        {
            return null;
        }
    }
}
