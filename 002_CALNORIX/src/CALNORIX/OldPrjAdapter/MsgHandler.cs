/*
 * Binary message reader and writer shared through one lazily created instance. Incoming messages
 * arrive as a BinaryReader handed over by SetRecvMsg, after which the Read methods pull fields in
 * order and count how many were read. Outgoing messages are built in a fixed 128 KB buffer: set
 * the type with SetSendMsgType, reset with WriteBegin, append fields with the Write methods, then
 * Send passes the type, buffer and written length to NetworkManager. The buffer is reused for
 * every message, so each message must be sent before the next WriteBegin overwrites it.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Nirvana;

namespace CALNORIX.OldPrjAdapter
{
	public class MsgHandler
    {
        /// <summary>
        /// Caps a message body at 131072 bytes; every write checks against this limit before
        /// copying.
        /// </summary>
        private static readonly int MAX_MSG_LENGTH = 128 * 1024;
        private byte[] m_send_msg = new byte[MAX_MSG_LENGTH];


        //for recv message
        private int m_read_count;
        private bool m_read_result;
        private BinaryReader m_recv_buff_reader;

		private static MsgHandler s_mh;
		private NetworkManager m_NetMgr;


        private MsgHandler()
        {
            m_read_count = 0;
            m_read_result = false;
            m_send_msg_type = 0;
            m_send_msg_body_index = 0;
            m_write_count = 0;
        }

        public static MsgHandler getInstance()
        {
            if (s_mh == null)
            {
                s_mh = new MsgHandler();
            }
            return s_mh;
        }

        /// <summary>
        /// Takes ownership of dataReader, closing the previous reader first, and resets the field
        /// counter to 0.
        /// </summary>
        public void SetRecvMsg(ushort cmd, BinaryReader dataReader)
        {
            if (m_recv_buff_reader != null)
            {
                m_recv_buff_reader.Close();
                m_recv_buff_reader = null;
            }
            m_recv_buff_reader = dataReader;
            m_read_count = 0;
            m_read_result = true;
        }


        /// <summary>
        /// Each Read advances the reader by the field's size and raises m_read_count by one field,
        /// not by the number of bytes. BinaryReader reads little-endian and throws
        /// EndOfStreamException when the message runs out.
        /// </summary>
        public byte ReadChar()
        {
            byte value = m_recv_buff_reader.ReadByte();
            m_read_count++;
            return value;
        }

        public byte ReadUChar()
        {
            return ReadChar();
        }

        public short ReadShort()
        {
            short value = m_recv_buff_reader.ReadInt16();
            m_read_count++;
            return value;
        }

        public ushort ReadUShort()
        {
            ushort value = m_recv_buff_reader.ReadUInt16();
            m_read_count++;
            return value;
        }

        public int ReadInt()
        {
            int value = m_recv_buff_reader.ReadInt32();
            m_read_count++;
            return value;
        }

        public uint ReadUInt()
        {
            uint value = m_recv_buff_reader.ReadUInt32();
            m_read_count++;
            return value;
        }

        public double ReadLL()
        {
            double value = m_recv_buff_reader.ReadInt64();
            m_read_count++;
            return value;
        }

        public float ReadFloat()
        {
            float value = m_recv_buff_reader.ReadSingle();
            m_read_count++;
            return value;
        }

        public double ReadDouble()
        {
            double value = m_recv_buff_reader.ReadDouble();
            m_read_count++;
            return value;
        }



        /// <summary>
        /// Reads a fixed-width field of str_len bytes and decodes UTF-8 up to the first zero byte,
        /// or the whole field if there is none, so bytes 61 62 00 00 give "ab". All str_len bytes
        /// are consumed either way, which matches the full field width WriteStrN advances by.
        /// </summary>
        public string ReadStrN(int str_len)
        {
            byte[] by = m_recv_buff_reader.ReadBytes(str_len);
            //发现有0xf8符号， Encoding.ASCII.GetString方法未能完美解析，故采用工程统一获取字符串方法
            int end = Array.IndexOf(by, (byte)0);
            string str = Encoding.UTF8.GetString(by, 0, end < 0 ? by.Length : end);
            m_read_count++;
            return str;
        }


        #region 应答消息
        /// <summary>
        /// Becomes true once a message has been handed over by SetRecvMsg; nothing here sets it
        /// back to false.
        /// </summary>
        public bool ReadResult()
        {
            return m_read_result;
        }
        #endregion

        #region 发送数据
        ushort m_send_msg_type; //发送类型
        int m_send_msg_body_index;	//消息体当前写指针
        int m_write_count;  //当前发送消息写入次数，用以简单的计数检验
        public ushort GetSendMsgType()
        {
            return m_send_msg_type;
        }

        public void SetSendMsgType(ushort msg_type)
        {
            m_send_msg_type = msg_type;
        }

        /// <summary>
        /// Resets the write position and field counter so the next message overwrites the buffer
        /// from byte 0; the message type is kept.
        /// </summary>
        public void WriteBegin()
        {
            m_send_msg_body_index = 0;
            m_write_count = 0;
        }

        /// <summary>
        /// Appends typeSize bytes of data at the write position. A field that would pass
        /// MAX_MSG_LENGTH is logged and skipped, and the message goes out without it. error_field
        /// is the 1-based index of the failing field, so the third write reports 1 + 2 = 3. The
        /// check and the advance use data.Length while the copy uses typeSize; every caller here
        /// passes equal values.
        /// </summary>
        private void WRITENUM<T>(T value, byte[] data, int typeSize)
        {
            if (MAX_MSG_LENGTH < data.Length + m_send_msg_body_index)
            {
                Debug.LogError(string.Format("LL_ERROR: MsgHandler::WRITENUM {0} length error:msg_type[{1}] error_field[{2}]", value.GetType().ToString(), m_send_msg_type, 1 + m_write_count));
                return;
            }
            m_write_count++;
            for (int i = 0; i < typeSize; ++i)
            {
                this.m_send_msg[this.m_send_msg_body_index + i] = data[i];
            }

            this.m_send_msg_body_index += data.Length;

        }

        /// <summary>
        /// Reused one-byte buffer, so WriteChar allocates nothing per call.
        /// </summary>
        byte[] charHolder = new byte[1];
        public void WriteChar(byte value)
        {
            charHolder[0] = value;
            WRITENUM<byte>(value, charHolder, 1);
        }

        public void WriteUChar(byte value)
        {
            WriteChar(value);
        }

        /// <summary>
        /// BitConverter.GetBytes follows the machine's byte order (BitConverter.IsLittleEndian),
        /// which the receiving side's BinaryReader must match.
        /// </summary>
        public void WriteShort(short value)
        {
            WRITENUM<short>(value, System.BitConverter.GetBytes(value), 2);
        }

        public void WriteUShort(ushort value)
        {
            WRITENUM<ushort>(value, System.BitConverter.GetBytes(value), 2);
        }

        public void WriteInt(int value)
        {
            WRITENUM<int>(value, System.BitConverter.GetBytes(value), 4);
        }

        public void WriteUInt(uint value)
        {
            WRITENUM<uint>(value, System.BitConverter.GetBytes(value), 4);
        }

        public void WriteLL(long value)
        {
            WRITENUM<long>(value, System.BitConverter.GetBytes(value), 8);
        }

        public void WriteFloat(float value)
        {
            WRITENUM<float>(value, System.BitConverter.GetBytes(value), 4);
        }

        public void WriteDouble(double value)
        {
            WRITENUM<double>(value, System.BitConverter.GetBytes(value), 8);
        }

        /// <summary>
        /// Writes a fixed-width string field of max_len bytes: the UTF-8 bytes, then a single zero
        /// byte if there is room, and the position always advances by max_len. Example: "ab" with
        /// max_len 4 writes 61 62 00 and moves 4 bytes on, while the fourth byte keeps whatever the
        /// buffer held. Returns false without writing for a null string, max_len &lt;= 0, a field
        /// past the buffer end, or UTF-8 longer than max_len. A string exactly max_len bytes long
        /// gets no terminator.
        /// </summary>
        public bool WriteStrN(string str, int max_len)
        {
            if (null == str || max_len <= 0)
            {
                return false;
            }
            if (MAX_MSG_LENGTH < max_len + m_send_msg_body_index)
            {
                Debug.LogError(string.Format("LL_ERROR: MsgHandler::WriteStrN length error:msg_type[{0}] error_field[{1}] 0", m_send_msg_type, 1 + m_write_count));
                return false;
            }

            byte[] by = System.Text.Encoding.UTF8.GetBytes(str);

            int size = by.Length;
            if (size > max_len)
            {
                Debug.LogError(string.Format("LL_ERROR: MsgHandler::WriteStrN length error:msg_type[{0}] error_field[{1}] 1", m_send_msg_type, 1 + m_write_count));
                return false;
            }
            for (int i = 0; i != size; ++i)
            {
                m_send_msg[m_send_msg_body_index + i] = by[i];
            }
            if (size < max_len)
            {
                m_send_msg[m_send_msg_body_index+size] = 0x00;
            }
            m_send_msg_body_index += max_len;
            m_write_count++;
            return true;
        }

        /// <summary>
        /// Writes a 4-byte length prefix through WriteInt, then the raw UTF-8 bytes with no
        /// terminator, and returns the byte count. The overflow check counts the 4 prefix bytes
        /// before anything is written. A null string and an overflow both return 0, and so does an
        /// empty string, which still writes a zero prefix. m_write_count rises only once, through
        /// WriteInt.
        /// </summary>
        public int WriteStr(string str)
        {
            if (null == str)
            {
                return 0;
            }

            byte[] by = System.Text.Encoding.UTF8.GetBytes(str);
            int size = by.Length;
            if (MAX_MSG_LENGTH < size + m_send_msg_body_index + 4)
            {
                Debug.LogError(string.Format("LL_ERROR: MsgHandler::WriteStr length error:msg_type[{0}] error_field[{1}] 0", m_send_msg_type, 1 + m_write_count));
                return 0;
            }
            WriteInt(size);
            for (int i = 0; i != size; ++i)
            {
                m_send_msg[m_send_msg_body_index + i] = by[i];
            }
            m_send_msg_body_index += size;
            return size;
        }


		/// <summary>
		/// Fetched from the singleton on first use and cached.
		/// </summary>
		private NetworkManager netMgr 
		{
			get
			{
				if (null == m_NetMgr)
				{
					m_NetMgr = MonoSingleton<NetworkManager>.Singleton(); 
				}
				return m_NetMgr;
			}
		}

		/// <summary>
		/// Sends the first m_send_msg_body_index bytes of the shared buffer under the current
		/// message type and returns NetworkManager's result.
		/// </summary>
		public bool Send(uint netid) 
        {
			return netMgr.send(netid, m_send_msg_type, m_send_msg, m_send_msg_body_index);
        }
        #endregion


    }
}
