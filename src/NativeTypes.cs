/*
 * Gives Module1's native structures their byte sizes, so that sizeof, pointer steps and stack
 * locals of these types match the offsets Module1 reads. In the tests, four-byte types hold one
 * word. Eight-byte types are pairs, such as an element with an owner word or a payload's address
 * and length. Twelve-byte types are three-word vectors of first, last and end addresses. Larger
 * sizes fit attributes and features whose words sit at fixed offsets. The managed classes at the
 * end are what Module1 roots in four-byte slots.
 */
using System.Runtime.InteropServices;

// The native types that Module1 uses, each with the size that Module1 lays it out in. They have no fields: Module1
// reaches every word by byte offset. A type of which it reads no word (allocators, deleters, tags) is empty.

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct aii { }
/// <summary>
/// aij holds one XmlObject address. Moving one aij into another copies the word and zeroes the
/// source, and releasing hands the address back and zeroes the slot.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct aij { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct aik { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct aim { }
/// <summary>
/// aiu and akt, like aii, each hold one word that roots a managed object, and clearing the slot
/// zeroes that word.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct aiu { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct aiv { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct aix { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct aiy { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct aiz { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct aja { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ajb { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct aje { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ajj { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ajo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ajp { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ajr { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ajs { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ajt { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ajy { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct akd { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct akt { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fn { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ix { }

/// <summary>
/// agt is an 8-byte element whose word at offset 4 is the address of a shared block counted by its
/// first int.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct agt { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct agx { }
/// <summary>
/// ahe steps 8 bytes, so a range of three elements ends 24 bytes past its start; an element with a
/// zero block word is skipped.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ahe { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ahu { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ahv { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ahw { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct u { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fm { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ja { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct jc { }

/// <summary>
/// ajc, aju and ajq hold first element, one past the last element, and one past the capacity; with
/// capacity 4 and two items these are b, b+8 and b+16.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ajc { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ajf { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ajg { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ajk { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ajq { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct aju { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ajz { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct akb { }

[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct iy { }

/// <summary>
/// Without a Size these take the runtime's one-byte minimum, so their sizeof says nothing about any
/// native layout.
/// </summary>
internal struct agr { }
internal struct agv { }
internal struct aha { }
internal struct ahc { }
internal struct ahk { }
internal struct ahl { }
internal struct aho { }
internal struct ahp { }
internal struct ail { }
internal struct ajh { }
internal struct ajl { }
internal struct ajn { }
internal struct aka { }
internal struct akc { }
internal struct ake { }
internal struct akf { }
internal struct ca { }
internal struct cp { }
internal struct em { }
internal struct iz { }
internal struct jb { }
internal struct jd { }

namespace std
{
	internal struct _Container_base0 { }
	internal struct _Zero_then_variadic_args_t { }
	internal struct _One_then_variadic_args_t { }
}

namespace prirovex.core
{
	/// <summary>
	/// Payload words sit at offsets 72 and 76 inside these 80 bytes; Program and the tests allocate
	/// 88 bytes, so one block also serves as a SMARTAttribute.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 80)] internal struct Attribute { }
	/// <summary>
	/// dgp walks from word 0 up to word 4: with items 0x100 and 0x200 it returns 1 for 0x200, and
	/// 2, the count, for an address that is absent.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct AttributeCollection { }
	/// <summary>
	/// Word 0 is the data address and word 4 its byte count; elc frees the data with that count as
	/// the size and zeroes both words.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct Payload { }
}

namespace prirovex.core.xml
{
	internal struct XmlObject { }
	internal struct XmlProperty { }
}

namespace prirovex.features
{
	/// <summary>
	/// Program and the tests fill offsets 4, 8 and 12 with a collection's first, last and end words
	/// before asking dxw for an index.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Feature { }
}

namespace prirovex.features.smart
{
	/// <summary>
	/// eot ends the payload at offset 72, freeing its data block but not the 88-byte attribute.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 88)] internal struct SMARTAttribute { }
}

namespace ManagedPRIROVEX
{
	/// <summary>
	/// Each test stores one of these in a four-byte slot and reads back the very same reference.
	/// </summary>
	public class DiagnosticScan { }
	public class FirmwareUpdate { }
	public class Optimizer { }
}
