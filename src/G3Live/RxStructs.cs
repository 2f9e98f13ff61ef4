using System;
using System.Runtime.InteropServices;

namespace G3Live 
{
	/* Periphmain.c configuration structure (for 9 Vibra, 9 THD) */
	public class PeriphConfig
	{
		public UInt32 pid;
		public Int32 ptype;
		public System.Collections.Generic.List<String> notes = new System.Collections.Generic.List<String>();
	}

	/*Simulation cofiguration structure*/
	/*Sim file defines start point, end point and the file to simulate*/
	public class SimConfig
	{
		public int start;
		public int end;
		public string fname;
	}

	/*Sim button configuration structure*/
	/*Simulation button defines what file to use when button is in a particular state*/
	public class SimButtonConfig
	{
		public int state;
		public int newstate;
		public string label;
		public string fname;
	}

	/*  EPAComm message structure */
	/*  The EPAComm messages consist of a structure header */
	/*  and data struct (optional) */
	public class EPAMsg
	{
		private UInt16 m_cmd;
		private UInt16 m_datasz;
		private Byte[] m_data;

		public EPAMsg()
		{
			m_cmd = 0;
			m_datasz = 0;
			m_data = null;
		}

		/// <summary>
		/// The payload size is taken from the marshaled size of t, which must be a type that
		/// Marshal.SizeOf accepts. Sizes over 65535 are truncated by the UInt16 cast.
		/// </summary>
		public EPAMsg(UInt16 cmd, Object t)
		{
			m_cmd = cmd;
			if (t == null)
				m_datasz = 0;
			else
				m_datasz = (UInt16)Marshal.SizeOf(t);
			SetData(t);
		}

		public EPAMsg(UInt16 cmd, byte[] buff)
		{
			m_cmd = cmd;

			if (buff == null)
				m_datasz = 0;
			else
				m_datasz = (UInt16)buff.Length;
			SetData(buff);
		}

		public UInt16 GetCmd()
		{
			return m_cmd;
		}

		public void SetCmd(UInt16 cmd)
		{
			m_cmd = cmd;
		}

		public UInt16 GetSz()
		{
			if (m_data == null)
				return 0;
			return (UInt16)m_data.Length;
		}

		public Byte[] GetData()
		{
			return m_data;
		}

		public Int32 SetData(Object t)
		{
			if (t == null)
			{
				//Null data type, clear data
				m_data = null;
				m_datasz = 0;
			}
			else
			{
				m_datasz = (UInt16)Marshal.SizeOf(t);
				m_data = new byte[m_datasz];
				// The buffer is pinned so StructureToPtr can write into it directly, and it is
				// freed straight after.
				GCHandle gch = GCHandle.Alloc(m_data, GCHandleType.Pinned);
				Marshal.StructureToPtr(t, gch.AddrOfPinnedObject(), false);
				gch.Free();
			}
			return 0;
		}

		/// <summary>
		/// Keeps a reference to the caller's array without copying it.
		/// </summary>
		public void SetData(byte[] buff)
		{
			this.m_data = buff;
			if (buff == null)
			{
				//Null data type, clear data
				m_datasz = 0;
			}
			else
			{
				m_datasz = (UInt16)buff.Length;
			}
		}

		/// <summary>
		/// m_data must hold at least the marshaled size of t. A null m_data cannot be pinned, so it
		/// throws here.
		/// </summary>
		public t GetObject<t>()
		{
			GCHandle gch = GCHandle.Alloc(m_data, GCHandleType.Pinned);
			t ts = (t)Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(t));
			gch.Free();

			return ts;
		}
	}
}
