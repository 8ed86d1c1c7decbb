/*
 * TCP client polled by its owner. Connecting runs as a task that GetNS checks. Once connected,
 * Pump moves the bytes already on the socket into a growing buffer and splits complete frames into
 * a queue. Remote close, receive and send errors, and bad heads only set a flag. GetNS turns that
 * flag into NSNetInvalid once the queue is empty, so no received message is lost.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

/// <summary>
/// 与服务器之间的 TCP 连接.
/// 一帧消息 = MES_NET_Head(32 字节) + 主消息号(uint) + 子消息号(uint) + 数据(dwDataSize 字节),
/// 小端; MES_NET_Head.dwDataSize 为数据长度, dwTatolSize 为整帧长度(32 + 8 + dwDataSize),
/// etSysEncryptType 为 0(不加密), 其余字段为 0.
/// 用法(与 PlatformServer 的每帧循环一致): ConnectIP/ConnectHost 后每帧 GetNS(),
/// 连上(NSConnected)后调一次 Receive() 开始收包, 之后每帧 GetNetMes() 取出一条消息.
/// 全部在调用者的线程里完成(只有建立连接在后台进行), 不会阻塞.
/// </summary>
public class CCSocket
{
	/// 消息头长度
	public static readonly int HEAD_SIZE = Marshal.SizeOf(typeof(MES_NET_Head));
	/// 主/子消息号长度
	public const int ID_SIZE = 8;
	/// 单条消息数据的最大长度
	public const int MAX_DATA_SIZE = 16 * 1024 * 1024;

	private Socket m_socket = null;
	private Task m_connectTask = null;
	private NetState m_ns = NetState.NSNetClose;
	private bool m_bReceive = false;
	/// <summary>
	/// Set on remote close, on a send or receive error, or on a bad frame head. Pump stops reading
	/// once it is set, and CloseSocket clears it.
	/// </summary>
	private bool m_bRemoteClosed = false;
	/// <summary>
	/// Holds m_recvLen unconsumed bytes starting at index 0, normally the start of a partial frame.
	/// It grows by doubling when incoming data does not fit.
	/// </summary>
	private byte[] m_recvBuf = new byte[8192];
	private int m_recvLen = 0;
	private Queue<CMD_Net_Mes> m_mesQueue = new Queue<CMD_Net_Mes>();

	public CCSocket()
	{
	}

	/// 包装一个已经连上的 socket(服务器端 Accept 得到的连接)
	public CCSocket(Socket socket)
	{
		m_socket = socket;
		m_socket.NoDelay = true;
		m_ns = NetState.NSConnected;
	}

	/// 按 IP 连接
	public bool ConnectIP(string strIP, int iPort)
	{
		// IPAddress.Parse runs before StartConnect, so a malformed address throws here instead of
		// returning false.
		return StartConnect(strIP, iPort, IPAddress.Parse(strIP));
	}

	/// 按域名连接
	public bool ConnectHost(string strHost, int iPort)
	{
		return StartConnect(strHost, iPort, null);
	}

	bool StartConnect(string strHost, int iPort, IPAddress addr)
	{
		// Any previous socket, pending connect and queued messages are dropped first.
		Close();
		try
		{
			m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			m_socket.NoDelay = true;
			// Without a parsed address, ConnectAsync resolves the host name itself.
			m_connectTask = (addr != null) ? m_socket.ConnectAsync(addr, iPort) : m_socket.ConnectAsync(strHost, iPort);
			m_ns = NetState.NSConnecting;
			return true;
		}
		catch (Exception e)
		{
			Debug.Log("CCSocket connect " + strHost + ":" + iPort + " error: " + e.Message);
			m_ns = NetState.NSNetError;
			return false;
		}
	}

	/// 网络状态
	public NetState GetNS()
	{
		if (m_ns == NetState.NSConnecting && m_connectTask != null && m_connectTask.IsCompleted)
		{
			// A task that completed but left the socket unconnected is also treated as a failure.
			if (m_connectTask.IsFaulted || m_connectTask.IsCanceled || !m_socket.Connected)
			{
				Debug.Log("CCSocket connect fail: " + (m_connectTask.Exception != null ? m_connectTask.Exception.GetBaseException().Message : "canceled"));
				CloseSocket();
				m_ns = NetState.NSNetError;
			}
			else
			{
				m_ns = NetState.NSConnected;
			}
			m_connectTask = null;
		}
		if (m_ns == NetState.NSConnected)
		{
			Pump();
			// 对方已断开: 先把已收到的消息取完, 再报告断开
			if (m_bRemoteClosed && m_mesQueue.Count == 0)
			{
				CloseSocket();
				m_ns = NetState.NSNetInvalid;
			}
		}
		return m_ns;
	}

	/// 发送一条消息. bEncrypt/bCompress: 本连接不加密不压缩(etSysEncryptType = 0)
	public bool Send(uint mainID, uint subID, byte[] data, uint dataLen, bool bEncrypt, bool bCompress = false)
	{
		if (m_socket == null || m_ns != NetState.NSConnected)
		{
			Debug.LogError("CCSocket send " + mainID + "," + subID + ": not connected");
			return false;
		}
		byte[] frame = PackFrame(mainID, subID, data, dataLen);
		try
		{
			int sent = 0;
			// Socket.Send may accept only part of the frame, so the loop keeps sending the rest
			// until the whole frame is written.
			while (sent < frame.Length)
			{
				sent += m_socket.Send(frame, sent, frame.Length - sent, SocketFlags.None);
			}
			return true;
		}
		catch (Exception e)
		{
			Debug.Log("CCSocket send error: " + e.Message);
			// A send failure is treated like a remote close; GetNS reports NSNetInvalid after the
			// remaining queued messages are taken.
			m_bRemoteClosed = true;
			return false;
		}
	}

	/// 开始接收消息
	public void Receive()
	{
		m_bReceive = true;
	}

	/// 取出一条收到的消息(CMD_Net_Mes), 没有时 mes 为 null
	public bool GetNetMes(ref object mes)
	{
		mes = null;
		if (m_ns == NetState.NSConnected)
			Pump();
		if (m_mesQueue.Count == 0)
			return false;
		mes = m_mesQueue.Dequeue();
		return true;
	}

	/// 关闭连接
	public void Close()
	{
		CloseSocket();
		m_connectTask = null;
		// Messages not yet taken are discarded on close.
		m_mesQueue.Clear();
		m_ns = NetState.NSNetClose;
	}

	void CloseSocket()
	{
		if (m_socket != null)
		{
			try
			{
				if (m_socket.Connected)
					m_socket.Shutdown(SocketShutdown.Both);
			}
			catch (Exception)
			{
			}
			m_socket.Close();
			m_socket = null;
		}
		m_bReceive = false;
		m_bRemoteClosed = false;
		m_recvLen = 0;
	}

	/// 读出已到达的字节, 拆成消息放入队列
	void Pump()
	{
		// Before Receive has been called, or after the connection is flagged closed, nothing is
		// read and nothing is split into frames.
		if (!m_bReceive || m_socket == null || m_bRemoteClosed)
			return;
		try
		{
			while (true)
			{
				int avail = m_socket.Available;
				if (avail == 0)
				{
					// 可读但没有数据 = 对方已关闭
					if (m_socket.Poll(0, SelectMode.SelectRead) && m_socket.Available == 0)
						m_bRemoteClosed = true;
					break;
				}
				// Example: an 8192-byte buffer holding 8000 bytes with 1000 more available grows
				// to max(16384, 9000) = 16384.
				if (m_recvBuf.Length < m_recvLen + avail)
					Array.Resize(ref m_recvBuf, Math.Max(m_recvBuf.Length * 2, m_recvLen + avail));
				// Asking for exactly the Available byte count lets the loop drain the socket
				// without waiting for more data.
				int n = m_socket.Receive(m_recvBuf, m_recvLen, avail, SocketFlags.None);
				if (n <= 0)
				{
					m_bRemoteClosed = true;
					break;
				}
				m_recvLen += n;
			}
		}
		catch (Exception e)
		{
			Debug.Log("CCSocket receive error: " + e.Message);
			m_bRemoteClosed = true;
		}

		// Splitting happens after reading stops, so every complete frame in the buffer is queued
		// in this one call.
		int used = 0;
		while (true)
		{
			CMD_Net_Mes mes;
			int frameLen = UnpackFrame(m_recvBuf, used, m_recvLen - used, out mes);
			if (frameLen == 0)
				break;
			if (frameLen < 0)
			{
				Debug.LogError("CCSocket: bad message head, connection dropped");
				m_bRemoteClosed = true;
				// After a bad head the stream can no longer be framed, so all buffered bytes are
				// discarded.
				used = m_recvLen;
				break;
			}
			m_mesQueue.Enqueue(mes);
			used += frameLen;
		}
		if (used > 0)
		{
			// Moving the leftover partial frame to the front keeps the next frame at offset 0.
			Array.Copy(m_recvBuf, used, m_recvBuf, 0, m_recvLen - used);
			m_recvLen -= used;
		}
	}

	/// 组一帧: 消息头 + 主/子消息号 + 数据
	public static byte[] PackFrame(uint mainID, uint subID, byte[] data, uint dataLen)
	{
		// A null array sends no data. A length larger than the array is cut to the array's size,
		// so asking for 100 bytes from a 60-byte array sends 60.
		if (data == null)
			dataLen = 0;
		else if (dataLen > data.Length)
			dataLen = (uint)data.Length;

		MES_NET_Head head = new MES_NET_Head();
		head.dwDataSize = dataLen;
		// Example: 10 data bytes give a total of HEAD_SIZE + 8 + 10.
		head.dwTatolSize = (uint)(HEAD_SIZE + ID_SIZE) + dataLen;
		head.etSysEncryptType = 0;

		byte[] frame = new byte[head.dwTatolSize];
		byte[] headBytes = Converter.Struct2Bytes<MES_NET_Head>(head);
		Array.Copy(headBytes, 0, frame, 0, HEAD_SIZE);
		// BitConverter uses the machine's byte order, so these IDs come out little-endian only on
		// a little-endian host.
		Array.Copy(BitConverter.GetBytes(mainID), 0, frame, HEAD_SIZE, 4);
		Array.Copy(BitConverter.GetBytes(subID), 0, frame, HEAD_SIZE + 4, 4);
		if (dataLen > 0)
			Array.Copy(data, 0, frame, HEAD_SIZE + ID_SIZE, dataLen);
		return frame;
	}

	/// 从 buf[offset, offset + len) 拆出一帧. 返回这一帧的长度; 数据还不够一帧返回 0; 消息头不对返回 -1
	public static int UnpackFrame(byte[] buf, int offset, int len, out CMD_Net_Mes mes)
	{
		mes = new CMD_Net_Mes();
		if (len < HEAD_SIZE + ID_SIZE)
			return 0;
		MES_NET_Head head = Converter.Bytes2Struct<MES_NET_Head>(buf, offset);
		// Checked before waiting for the whole frame, so an impossible size is rejected at once
		// instead of the buffer growing toward it. Data is capped at 16 MiB.
		if (head.dwDataSize > MAX_DATA_SIZE || head.dwTatolSize != head.dwDataSize + (uint)(HEAD_SIZE + ID_SIZE))
			return -1;
		if (len < head.dwTatolSize)
			return 0;
		byte[] data = new byte[head.dwDataSize];
		Array.Copy(buf, offset + HEAD_SIZE + ID_SIZE, data, 0, data.Length);
		mes = new CMD_Net_Mes(BitConverter.ToUInt32(buf, offset + HEAD_SIZE), BitConverter.ToUInt32(buf, offset + HEAD_SIZE + 4), data);
		return (int)head.dwTatolSize;
	}
}
