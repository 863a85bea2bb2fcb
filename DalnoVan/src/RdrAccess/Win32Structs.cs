using System;

namespace DalnoVan.RdrAccess
{
    /// <summary>Winsock start-up block; the first word is the negotiated version.</summary>
    public unsafe struct WSAData
    {
        public ushort wVersion;
        public ushort wHighVersion;
        public fixed byte szDescription[257];
        public fixed byte szSystemStatus[129];
        public ushort iMaxSockets;
        public ushort iMaxUdpDg;
        public byte* lpVendorInfo;
    }

    /// <summary>IPv4 socket address; the address sits at offset 4 in network byte order.</summary>
    public unsafe struct sockaddr_in
    {
        public short sin_family;
        public ushort sin_port;
        public uint sin_addr;
        public fixed byte sin_zero[8];
    }

    /// <summary>IPv4 header as received on a raw ICMP socket.</summary>
    public struct CIPHdr
    {
        public byte h_len_ver;
        public byte tos;
        public ushort total_len;
        public ushort ident;
        public ushort frag_and_flags;
        public byte ttl;
        public byte proto;
        public ushort checksum;
        public uint sourceIP;
        public uint destIP;
    }

    /// <summary>ICMP echo header.</summary>
    public struct CIMCPHdr
    {
        public byte icmp_type;
        public byte icmp_code;
        public ushort icmp_cksum;
        public ushort icmp_id;
        public ushort icmp_seq;
        public uint timestamp;
    }

    /// <summary>Overlapped I/O block.</summary>
    public unsafe struct _OVERLAPPED
    {
        public UIntPtr Internal;
        public UIntPtr InternalHigh;
        public uint Offset;
        public uint OffsetHigh;
        public void* hEvent;
    }

    /// <summary>TAPI call parameters (fixed part).</summary>
    public struct linecallparams_tag
    {
        public uint dwTotalSize;
        public uint dwBearerMode;
        public uint dwMinRate;
        public uint dwMaxRate;
        public uint dwMediaMode;
        public uint dwCallParamFlags;
        public uint dwAddressMode;
        public uint dwAddressID;
    }

    /// <summary>Window handle target.</summary>
    public struct HWND__
    {
        public int unused;
    }
}
