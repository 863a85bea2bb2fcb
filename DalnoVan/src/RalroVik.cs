/*
 * Wraps a raw communication handle. It owns two events and an unmanaged OVERLAPPED block, which
 * CtorCommon allocates and Dispose frees. CEldeniaComSerial adds the serial specifics: Create by
 * name or number, Close through Kernel32.CloseHandle, RTS control, and timeouts that are pushed
 * through SetTimeouts. Each constructor disposes the half-built object in its finally block if any
 * step throws. Receive timeouts are kept both as a fail-safe value here and in the base class
 * cache.
 */
using System;
using System.Runtime.InteropServices;

namespace DalnoVan {
namespace RdrAccess {

//==========
// CEldeniaComHandle
public partial class CEldeniaComHandle : CEldeniaComBase
{
	protected unsafe void* m_hComm;
	protected uint rxFailSafeTimeout;
	protected uint txFailSafeTimeout;

	protected enum FAIL_SAFE_TYPE : int {FSTX = 0, FSRX = 1};

	private unsafe _OVERLAPPED* mp_ovl;
	private CEldeniaEvent m_pEvent;
	private CEldeniaEvent m_pCancel;

	private CEldeniaEvent[] events;
	private ConnectionType mConnType;

	public unsafe CEldeniaComHandle(ConnectionType connType, void* h)
	{
		// goodCtor is set true only after every step succeeds; if any step throws, the finally
		// block releases whatever was already allocated.
		bool goodCtor = false;

		try
		{
			mConnType = connType;
			CtorCommon();
			m_hComm = h;
			goodCtor = true;
		}
		finally
		{
			if (!goodCtor)
				Dispose();
		}
	}

	public unsafe CEldeniaComHandle(ConnectionType connType)
	{
		bool goodCtor = false;

		try
		{
			mConnType = connType;
			CtorCommon();
			m_hComm = null;
			goodCtor = true;
		}
		finally
		{
			if (!goodCtor)
				Dispose();
		}
	}

	public override unsafe void Dispose()
	{
		m_pEvent.Dispose();
		m_pCancel.Dispose();
		// The pointer is nulled after it is freed, so a second Dispose does not free the block
		// again.
		_OVERLAPPED* b = mp_ovl;
		if (b != null)
		{
			Marshal.FreeHGlobal(new IntPtr(b));
			mp_ovl = null;
		}
		base.Dispose();
		GC.SuppressFinalize(this);
	}
	//
	public override void TxBuf(string sp)
	{
		base.TxBuf(sp);
	}
	//
	public override string RxBuf(uint maxlen)
	{
		return(base.RxBuf(maxlen));
	}

	public ConnectionType GetConnectionType()
	{
		return(mConnType);
	}
	//
	public override unsafe int PurgeRx()
	{
		// The 0x2000-byte (8192) scratch buffer lives on the stack. One read with a temporary 10
		// ms fail-safe timeout drains and discards pending input, then the previous timeout is
		// restored. The method returns 1 whatever the read did.
		byte* pBuf = stackalloc byte[0x2000];
		uint rxto;
		//
		rxto = rxFailSafeTimeout;
		rxFailSafeTimeout = 10;
		RxBuf(pBuf, 0x2000);
		rxFailSafeTimeout = rxto;
		return(1);
	}
	//
	protected internal override int CancelIo()
	{
		// Only signals m_pCancel, which is the entry at index 1 of the events array; it does not
		// wait for anything to stop.
		m_pCancel.Set();
		return(1);
	}
	//
	public override int SetRxTimeout(uint rxto)
	{
		rxFailSafeTimeout = rxto;
		return(1);
	}
	//
	public unsafe void SetHandle(void* h)
	{
		m_hComm = h;
	}
	//
	public unsafe void* GetHandle()
	{
		return(m_hComm);
	}
	//
	public unsafe int HandleIsInvalid()
	{
		int result;

		void* h = m_hComm;
		// A handle counts as invalid when it is null or equals -1 (INVALID_HANDLE_VALUE); any
		// other value returns 0.
		if (h != null && new IntPtr(h) != new IntPtr(-1))
			result = 0;
		else
			result = 1;
		return(result);
	}
	//
	protected virtual int FailSafeTimeout(FAIL_SAFE_TYPE failSafeType)
	{
		return(1);
	}
	//
	protected void SetConnectionType(ConnectionType connType)
	{
		mConnType = connType;
	}
	//
	private unsafe void CtorCommon()
	{
		// m_pEvent is manual-reset and m_pCancel is auto-reset. The events array keeps them in
		// that order, index 0 and index 1.
		m_pEvent = new CEldeniaEvent(true);
		m_pCancel = new CEldeniaEvent(false);
		//
		events = new CEldeniaEvent[2];
		events[0] = m_pEvent;
		events[1] = m_pCancel;
		//
		mp_ovl = (_OVERLAPPED*)Marshal.AllocHGlobal(sizeof(_OVERLAPPED)).ToPointer();
		// Both directions default to a 30-second timeout. This is a virtual call made during
		// construction, so a derived override such as CEldeniaComSerial.SetRxTimeout runs before the
		// derived constructor body.
		SetRxTimeout(30000);
		//
		txFailSafeTimeout = 30000;
	}
}
//============ end CEldeniaComHandle member functions ==========

//==========
// CEldeniaComSerial
public partial class CEldeniaComSerial : CEldeniaComHandle
{
	/// <summary>
	/// These are the EscapeCommFunction codes for setting and clearing RTS, used by EnableRS485.
	/// </summary>
	private const int SETRTS = 3;
	private const int CLRRTS = 4;

	private int mbIsCreated;

	/// <summary>
	/// Create(name) stores the name and then opens the port; if it throws, the finally block
	/// disposes the object, which closes any handle first.
	/// </summary>
	public CEldeniaComSerial(string name) : base(ConnectionType.SERIAL)
	{
		bool goodCtor = false;

		try
		{
			CommonCtor();

			Create(name);
			goodCtor = true;
		}
		finally
		{
			if (!goodCtor)
				Dispose();
		}
	}

	public CEldeniaComSerial(uint num) : base(ConnectionType.SERIAL)
	{
		bool goodCtor = false;

		try
		{
			CommonCtor();
			Create(num);
			goodCtor = true;
		}
		finally
		{
			if (!goodCtor)
				Dispose();
		}
	}

	public CEldeniaComSerial() : base(ConnectionType.SERIAL)
	{
		bool goodCtor = false;
		try
		{
			CommonCtor();
			goodCtor = true;
		}
		finally
		{
			if (!goodCtor)
				Dispose();
		}
	}

	public int Create(uint num)
	{
		SetComNumber(num);
		return(Create());
	}
	//
	public int Create(string name)
	{
		SetName(name);
		return(Create());
	}
	//
	public override void Dispose()
	{
		// The handle is closed before base Dispose frees the events and the OVERLAPPED block.
		Close();
		base.Dispose();
		GC.SuppressFinalize(this);
	}
	//
	public override int IsConnected()
	{
		return(mbIsCreated);
	}
	//
	public unsafe int Close()
	{
		// Close is a no-op that still returns 1 when no handle is open; mbIsCreated is cleared
		// only when a handle was actually closed.
		void* h = m_hComm;

		if (h != null)
		{
			Kernel32.CloseHandle(new IntPtr(h));
			m_hComm = null;
			mbIsCreated = 0;
		}
		return(1);
	}
	//
	public override int SetRxTimeout(uint rxto)
	{
		// Updates both the fail-safe value and the cached m_rxTimeout, then returns SetTimeouts'
		// result instead of a fixed 1.
		rxFailSafeTimeout = rxto;
		m_rxTimeout = rxto;
		//
		return(SetTimeouts());
	}
	//
	public unsafe int EnableRS485(int state)
	{
		int function;

		// A state of 0 clears RTS; any nonzero state sets it.
		if (state == 0)
			function = CLRRTS;
		else
			function = SETRTS;
		return(Module1.EscapeCommFunction(new IntPtr(m_hComm), function));
	}
	//
	public override int LibSetTxTimeout(uint mult, uint constant)
	{
		m_txMult = mult;
		m_txConstant = constant;

		return(SetTimeouts());
	}
}
//
}//end namespace RdrAccess
}//end namespace DalnoVan
