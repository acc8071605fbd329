/*
 * Holds the game's server connections by net id. Connect opens a TCP connection and gives its net id;
 * send frames a message on it (body length as 4 bytes and message type as 2 bytes, little-endian, then
 * the body). Frames that arrive are handed, on the main thread in Update, to MsgHandler.SetRecvMsg, and
 * onRecvMsg is then told which connection and message type they came with, to read them there.
 * Unload closes them all; the game manager calls it first on shutdown so that no connection is used by
 * an Update after its owner went away.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using CALNORIX.OldPrjAdapter;

namespace CALNORIX
{
    public class NetworkManager : MonoSingleton<NetworkManager>
    {
        private const int HeaderSize = 6;
        private readonly Dictionary<uint, Socket> connections = new Dictionary<uint, Socket>();
        private readonly ConcurrentQueue<KeyValuePair<uint, byte[]>> received = new ConcurrentQueue<KeyValuePair<uint, byte[]>>();
        private uint lastNetId = 0;

        public Action<uint, ushort> onRecvMsg;

        public uint Connect(string host, int port)
        {
            Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
            try
            {
                socket.NoDelay = true;
                socket.Connect(host, port);
            }
            catch (Exception e)
            {
                Debug.LogError("NetworkManager::Connect " + host + ":" + port + " failed: " + e.Message);
                socket.Close();
                return 0;
            }
            uint netid = ++lastNetId;
            lock (connections)
            {
                connections[netid] = socket;
            }
            Thread reader = new Thread(() => Receive(netid, socket));
            reader.IsBackground = true;
            reader.Start();
            return netid;
        }

        public bool send(uint netid, ushort msgType, byte[] buffer, int length)
        {
            Socket socket;
            lock (connections)
            {
                if (!connections.TryGetValue(netid, out socket))
                {
                    return false;
                }
            }
            if (buffer == null || length < 0 || length > buffer.Length)
            {
                return false;
            }
            byte[] frame = new byte[HeaderSize + length];
            BitConverter.GetBytes(length).CopyTo(frame, 0);
            BitConverter.GetBytes(msgType).CopyTo(frame, 4);
            Array.Copy(buffer, 0, frame, HeaderSize, length);
            try
            {
                lock (socket)
                {
                    int sent = 0;
                    while (sent < frame.Length)
                    {
                        sent += socket.Send(frame, sent, frame.Length - sent, SocketFlags.None);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError("NetworkManager::send on " + netid + " failed: " + e.Message);
                return false;
            }
        }

        // Reader thread: queues each whole frame until the connection ends.
        private void Receive(uint netid, Socket socket)
        {
            try
            {
                using (NetworkStream stream = new NetworkStream(socket, false))
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (true)
                    {
                        int length = reader.ReadInt32();
                        byte[] frame = new byte[2 + length];
                        BitConverter.GetBytes(reader.ReadUInt16()).CopyTo(frame, 0);
                        reader.BaseStream.ReadExactly(frame, 2, length);
                        received.Enqueue(new KeyValuePair<uint, byte[]>(netid, frame));
                    }
                }
            }
            catch (Exception)
            {
                lock (connections)
                {
                    if (connections.TryGetValue(netid, out Socket s) && s == socket)
                    {
                        connections.Remove(netid);
                    }
                }
                socket.Close();
            }
        }

        private void Update()
        {
            while (received.TryDequeue(out KeyValuePair<uint, byte[]> msg))
            {
                ushort cmd = BitConverter.ToUInt16(msg.Value, 0);
                MsgHandler.getInstance().SetRecvMsg(cmd, new BinaryReader(new MemoryStream(msg.Value, 2, msg.Value.Length - 2)));
                if (onRecvMsg != null)
                {
                    onRecvMsg(msg.Key, cmd);
                }
            }
        }

        public void Unload()
        {
            lock (connections)
            {
                foreach (Socket socket in connections.Values)
                {
                    socket.Close();
                }
                connections.Clear();
            }
        }

        protected override void OnDestroy()
        {
            Unload();
            base.OnDestroy();
        }
    }
}
