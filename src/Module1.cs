/*
 * Small unsafe helpers that read and write native memory as 32-bit words, storing and comparing
 * every pointer as an int. One group releases a record by reading the word at offset 4 and passing
 * it to cts when it is nonzero; the variants that take flags then pass the record and its byte
 * size to delete when bit 0 is set. A second group keeps a managed DiagnosticScan, FirmwareUpdate
 * or Optimizer reachable from a 4-byte native slot through a GCHandle: the setter allocates the
 * handle, the getter reads Target, and the freeing routine frees the handle and zeroes the slot,
 * so the getter is only usable between those two calls. A third group treats three words (first,
 * last, end of storage) as an array of 4-byte pointer slots. Its iterators are a single int that
 * is advanced by 4 and compared by value, and its move routines leave the source zeroed.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using ManagedPRIROVEX;
using std;
using prirovex.core;
using prirovex.core.xml;
using prirovex.features;
using prirovex.features.smart;
using Attribute = prirovex.core.Attribute;

internal partial class Module1
{
	/// <summary>
	/// Walks a range of 8-byte records from _First up to _Last and hands each nonzero word at
	/// offset 4 to cts. An empty range (_First equal to _Last) returns at once.
	/// </summary>
	internal static unsafe void drs(ahe* _First, ahe* _Last, ahc* _Al, cp param3)
	{
		if (_First != _Last)
		{
			// The cursor points at the word inside the record rather than at the record start, so
			// the end test below subtracts 4 before comparing with _Last.
			ahe* blockWord = (ahe*)((byte*)_First + 4);
			while (true)
			{
				uint num = *(uint*)blockWord;
				if (num != 0)
				{
					cts(num);
				}
				blockWord = (ahe*)((byte*)blockWord + 8);
				// After stepping 8 bytes, blockWord - 4 is the start of the next record. For
				// _First = 0x1000 and _Last = 0x1010 the loop reads 0x1004 and 0x100C and then
				// stops when the next record starts at 0x1010.
				if ((ahe*)((byte*)blockWord - 4) == _Last)
				{
					break;
				}
			}
		}
	}

	internal static unsafe agt* drt(agt* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Releases one 8-byte record without freeing it: only its second word goes to cts, and only
	/// when that word is nonzero. The allocator argument is not read. dsa through dsi and dsm
	/// through dsr follow the same pattern for other record types.
	/// </summary>
	internal static unsafe void dru(agr* a, agt* _Ptr)
	{
		uint num = *(uint*)((byte*)_Ptr + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	internal static unsafe agx* drv(agx* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void drw(agv* a, agx* _Ptr)
	{
		uint num = *(uint*)((byte*)_Ptr + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	internal static unsafe u* drx(u* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void dry(aha* a, u* _Ptr)
	{
		uint num = *(uint*)((byte*)_Ptr + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	internal static unsafe ahe* drz(ahe* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void dsa(ahc* a, ahe* _Ptr)
	{
		uint num = *(uint*)((byte*)_Ptr + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	internal static unsafe void dsb(ahk* _Al, agt* _Ptr)
	{
		uint num = *(uint*)((byte*)_Ptr + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	internal static unsafe void dsc(ahl* _Al, agx* _Ptr)
	{
		uint num = *(uint*)((byte*)_Ptr + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	internal static unsafe void dsd(aho* _Al, u* _Ptr)
	{
		uint num = *(uint*)((byte*)_Ptr + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	internal static unsafe void dse(ahp* _Al, ahe* _Ptr)
	{
		uint num = *(uint*)((byte*)_Ptr + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	internal static unsafe void dsf(ahk* a, agt* _Ptr)
	{
		uint num = *(uint*)((byte*)_Ptr + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	internal static unsafe void dsg(ahl* a, agx* _Ptr)
	{
		uint num = *(uint*)((byte*)_Ptr + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	internal static unsafe void dsh(aho* a, u* _Ptr)
	{
		uint num = *(uint*)((byte*)_Ptr + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	internal static unsafe void dsi(ahp* a, ahe* _Ptr)
	{
		uint num = *(uint*)((byte*)_Ptr + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	/// <summary>
	/// Bit 0 of flags decides whether the 8-byte storage is also freed. Without it only the inner
	/// word is released and the memory stays with the caller. The pointer is returned either way.
	/// </summary>
	internal static unsafe void* dsj(agt* a, uint flags)
	{
		uint num = *(uint*)((byte*)a + 4);
		if (num != 0)
		{
			cts(num);
		}
		if ((flags & 1) != 0)
		{
			delete(a, 8u);
		}
		return a;
	}

	/// <summary>
	/// Same steps as dsj for agx records: the inner word is released first, and the 8-byte storage
	/// is deleted only when bit 0 of flags is set.
	/// </summary>
	internal static unsafe void* dsk(agx* a, uint flags)
	{
		uint num = *(uint*)((byte*)a + 4);
		if (num != 0)
		{
			cts(num);
		}
		if ((flags & 1) != 0)
		{
			delete(a, 8u);
		}
		return a;
	}

	/// <summary>
	/// Same steps as dsj for ahe records, which are the 8-byte elements that drs walks.
	/// </summary>
	internal static unsafe void* dsl(ahe* a, uint flags)
	{
		uint num = *(uint*)((byte*)a + 4);
		if (num != 0)
		{
			cts(num);
		}
		if ((flags & 1) != 0)
		{
			delete(a, 8u);
		}
		return a;
	}

	/// <summary>
	/// Releases the inner word only and never deletes the record, so the caller keeps ownership of
	/// the memory.
	/// </summary>
	internal static unsafe void dsm(agt* a)
	{
		uint num = *(uint*)((byte*)a + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	internal static unsafe void dsn(agx* a)
	{
		uint num = *(uint*)((byte*)a + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	internal static unsafe void dso(ahe* a)
	{
		uint num = *(uint*)((byte*)a + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	internal static unsafe void dsp(ahu* a)
	{
		uint num = *(uint*)((byte*)a + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	internal static unsafe void dsq(ahv* a)
	{
		uint num = *(uint*)((byte*)a + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	internal static unsafe void dsr(ahw* a)
	{
		uint num = *(uint*)((byte*)a + 4);
		if (num != 0)
		{
			cts(num);
		}
	}

	/// <summary>
	/// dsu must run before delete, because dsu reads the handle out of the slot that delete is
	/// given. With bit 0 clear, the 4-byte slot survives with its handle zeroed.
	/// </summary>
	internal static unsafe void* dss(aii* a, uint flags)
	{
		dsu(a);
		if ((flags & 1) != 0)
		{
			delete(a, 4u);
		}
		return a;
	}

	[SecuritySafeCritical]
	internal static unsafe DiagnosticScan dst(aii* a)
	{
		// Rebuilds the GCHandle from the int in the slot and casts its Target. Once dsu has zeroed
		// the slot it holds no handle, so dst must not be called after dsu. The cast throws
		// InvalidCastException if the handle's target is not a DiagnosticScan.
		IntPtr intPtr = new IntPtr(*(int*)a);
		return (DiagnosticScan)((GCHandle)intPtr).Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void dsu(aii* a)
	{
		// Freeing the handle lets the garbage collector reclaim the DiagnosticScan. Zeroing the
		// slot afterwards marks it as holding no handle.
		IntPtr intPtr = new IntPtr(*(int*)a);
		((GCHandle)intPtr).Free();
		*(int*)a = 0;
	}

	/// <summary>
	/// GCHandle.Alloc makes a normal handle that keeps t alive until dsu frees it. The handle value
	/// is stored in a single 4-byte int, the same width that dss deletes.
	/// </summary>
	internal static unsafe aii* dsv(aii* a, DiagnosticScan t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)a = (int)intPtr.ToPointer();
		return a;
	}

	/// <summary>
	/// Stores the raw pointer without touching any other holder. Compare the overload taking aij*,
	/// which also empties its source.
	/// </summary>
	internal static unsafe aij* dsx(aij* a, XmlObject* _Ptr)
	{
		*(int*)a = (int)_Ptr;
		return a;
	}

	/// <summary>
	/// These accessors reinterpret the holder's own address as another view of the same word, so
	/// reading through the result reads the stored XmlObject pointer.
	/// </summary>
	internal static unsafe ail* dsy(aik* a)
	{
		return (ail*)a;
	}

	internal static unsafe XmlObject* dsz(aij* a)
	{
		return (XmlObject*)(*(int*)a);
	}

	internal static unsafe ail* dtb(aim* a)
	{
		return (ail*)a;
	}

	internal static unsafe XmlObject** dtc(aik* a)
	{
		return (XmlObject**)a;
	}

	internal static unsafe XmlObject** dtd(aim* a)
	{
		return (XmlObject**)a;
	}

	internal static unsafe aik* dtg(aik* a, XmlObject* _Ptr)
	{
		*(int*)a = (int)_Ptr;
		return a;
	}

	/// <summary>
	/// Copies the pointer value out of _Val1 into the slot. The tag argument is not read.
	/// </summary>
	internal static unsafe aim* dti(aim* a, _Zero_then_variadic_args_t param1, XmlObject** _Val1)
	{
		*(int*)a = *(int*)_Val1;
		return a;
	}

	internal static unsafe XmlObject** dtj(XmlObject** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// FirmwareUpdate counterpart of dss: the handle is freed and the slot zeroed before the
	/// optional 4-byte delete.
	/// </summary>
	internal static unsafe void* dtl(aiu* a, uint flags)
	{
		dtn(a);
		if ((flags & 1) != 0)
		{
			delete(a, 4u);
		}
		return a;
	}

	[SecuritySafeCritical]
	internal static unsafe FirmwareUpdate dtm(aiu* a)
	{
		// Valid only while the slot holds a handle made by dto and not yet freed by dtn.
		IntPtr intPtr = new IntPtr(*(int*)a);
		return (FirmwareUpdate)((GCHandle)intPtr).Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void dtn(aiu* a)
	{
		IntPtr intPtr = new IntPtr(*(int*)a);
		((GCHandle)intPtr).Free();
		*(int*)a = 0;
	}

	internal static unsafe aiu* dto(aiu* a, FirmwareUpdate t)
	{
		// The handle keeps the FirmwareUpdate alive until dtn frees it.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)a = (int)intPtr.ToPointer();
		return a;
	}

	/// <summary>
	/// dtp, dtr and dts all read the same first word of an aiv as an AttributeCollection pointer
	/// and do not change it.
	/// </summary>
	internal static unsafe AttributeCollection* dtp(aiv* a)
	{
		return (AttributeCollection*)(*(int*)a);
	}

	internal static unsafe AttributeCollection* dtq(AttributeCollection* _Val)
	{
		return _Val;
	}

	internal static unsafe AttributeCollection* dtr(aiv* a)
	{
		return (AttributeCollection*)(*(int*)a);
	}

	internal static unsafe AttributeCollection* dts(aiv* a)
	{
		return (AttributeCollection*)(*(int*)a);
	}

	internal static unsafe AttributeCollection** dtt(aix* a)
	{
		return (AttributeCollection**)a;
	}

	internal static unsafe AttributeCollection** dtu(aiy* a)
	{
		return (AttributeCollection**)a;
	}

	internal static unsafe AttributeCollection* dtv(AttributeCollection* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// No-op: there is no container bookkeeping to swap.
	/// </summary>
	internal static unsafe void dtw(_Container_base0* a, _Container_base0* param2)
	{
	}

	internal static byte dty()
	{
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool dtz(aiz* a, aiz* _Right)
	{
		// True when the two positions differ, unlike duj, which tests equality.
		return *(int*)a != *(int*)_Right;
	}

	/// <summary>
	/// Dereferences an iterator: its single word is the address of the current 4-byte slot.
	/// </summary>
	internal static unsafe ajb* dub(aja* a)
	{
		return (ajb*)(*(int*)a);
	}

	/// <summary>
	/// An ajc keeps its first slot at offset 0, the slot after the last element at offset 4 and the
	/// end of storage at offset 8. duc builds the end iterator from offset 4, and dud builds the
	/// begin iterator from offset 0.
	/// </summary>
	internal static unsafe aja* duc(ajc* a, aja* b)
	{
		*(int*)b = *(int*)((byte*)a + 4);
		return b;
	}

	internal static unsafe aja* dud(ajc* a, aja* b)
	{
		*(int*)b = *(int*)a;
		return b;
	}

	internal static unsafe void due(ajc* a)
	{
		duq(a);
	}

	/// <summary>
	/// Move assignment: a takes all three words and _Right is zeroed, so a later duq on _Right
	/// returns without doing anything because its first word is zero.
	/// </summary>
	internal static unsafe ajc* duf(ajc* a, ajc* _Right)
	{
		*(int*)a = *(int*)_Right;
		*(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
		return a;
	}

	internal static unsafe SMARTAttribute* dug(ajb* a)
	{
		return (SMARTAttribute*)(*(int*)a);
	}

	internal static unsafe ajb* duh(ajb* _Val)
	{
		return _Val;
	}

	internal static unsafe SMARTAttribute** dui(aje* a)
	{
		return (SMARTAttribute**)a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool duj(aiz* a, aiz* _Right)
	{
		return *(int*)a == *(int*)_Right;
	}

	/// <summary>
	/// Steps to the next slot, which is always 4 bytes on.
	/// </summary>
	internal static unsafe aja* dua(aja* a)
	{
		*(int*)a = *(int*)a + 4;
		return a;
	}

	internal static unsafe ajb* duk(aja* a)
	{
		return (ajb*)(*(int*)a);
	}

	internal static unsafe aja* dul(aja* a, ajb* _Parg, _Container_base0* _Pvector)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	internal static unsafe ajb** dum(ajf* a)
	{
		return (ajb**)((byte*)a + 4);
	}

	internal static unsafe ajb** dun(ajf* a)
	{
		return (ajb**)a;
	}

	internal static unsafe ajg* duo(ajf* a)
	{
		return (ajg*)a;
	}

	internal static unsafe ajh* dup(ajf* a)
	{
		return (ajh*)a;
	}

	/// <summary>
	/// Destroys each element in [first, last) through dvz, then gives bzl the buffer, its capacity
	/// in slots and the slot size of 4. For first = 0x2000 and end of storage 0x2010 the count is
	/// 16 &gt;&gt; 2 = 4. The three words are then zeroed, so calling duq again does nothing.
	/// </summary>
	internal static unsafe void duq(ajc* a)
	{
		uint first = *(uint*)a;
		if (first != 0)
		{
			ajb* last = (ajb*)(*(int*)((byte*)a + 4));
			ajb* slot = (ajb*)first;
			// With an empty range no element is visited, but the buffer is still passed to bzl.
			if (slot != last)
			{
				do
				{
					dvz(slot);
					slot = (ajb*)((byte*)slot + 4);
				}
				while (slot != last);
			}
			first = *(uint*)a;
			bzl((void*)first, (uint)((*(int*)((byte*)a + 8) - (int)first) >> 2), 4u);
			*(int*)a = 0;
			*(int*)((byte*)a + 4) = 0;
			*(int*)((byte*)a + 8) = 0;
		}
	}

	/// <summary>
	/// Move construction with the same word transfer as duf. The tag argument is not read and
	/// nothing is returned.
	/// </summary>
	internal static unsafe void dur(ajc* a, ajc* _Right, ca param2)
	{
		*(int*)a = *(int*)_Right;
		*(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
	}

	internal static unsafe SMARTAttribute** dus(ajj* a)
	{
		return (SMARTAttribute**)a;
	}

	internal static unsafe ajg* dut(ajk* a)
	{
		return (ajg*)a;
	}

	internal static unsafe ajh* duu(ajk* a)
	{
		return (ajh*)a;
	}

	/// <summary>
	/// No-op: the iterator has no debug link to the container to compare.
	/// </summary>
	internal static unsafe void duv(aiz* a, aiz* param2)
	{
	}

	internal static unsafe aiz* duw(aiz* a)
	{
		*(int*)a = *(int*)a + 4;
		return a;
	}

	internal static unsafe ajb* dux(aiz* a)
	{
		return (ajb*)(*(int*)a);
	}

	internal static unsafe aiz* duy(aiz* a, ajb* _Parg, _Container_base0* _Pvector)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	/// <summary>
	/// Forwards the buffer and slot count to bzl with a fixed element size of 4.
	/// </summary>
	internal static unsafe void duz(ajh* a, ajb* _Ptr, uint _Count)
	{
		bzl((void*)_Ptr, _Count, 4u);
	}

	/// <summary>
	/// Address of the end-of-storage word at offset 8. dum and dun return the words at offsets 4
	/// and 0.
	/// </summary>
	internal static unsafe ajb** dva(ajf* a)
	{
		return (ajb**)((byte*)a + 8);
	}

	internal static unsafe void dvb(ajf* a, ajf* _Right)
	{
	}

	internal static unsafe void dvc(ajf* a)
	{
	}

	/// <summary>
	/// Destroys the elements in [_First, _Last) but leaves the buffer and the container's three
	/// words unchanged.
	/// </summary>
	internal static unsafe void dvd(ajc* a, ajb* _First, ajb* _Last)
	{
		if (_First != _Last)
		{
			do
			{
				dvz(_First);
				_First = (ajb*)((byte*)_First + 4);
			}
			while (_First != _Last);
		}
	}

	internal static unsafe void dve(ajl* a, ajb* _Ptr, uint _Count)
	{
		bzl((void*)_Ptr, _Count, 4u);
	}

	internal static unsafe ajh* dvh(ajh* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Zeroing all three words gives the empty state that duq tests for through its first word.
	/// </summary>
	internal static unsafe ajf* dvi(ajf* a, ajh* _Al)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	internal static unsafe ajc* dvj(ajc* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ajb* dvk(ajb* _Val)
	{
		return _Val;
	}

	internal static unsafe void dvl(ajb* _First, ajb* _Last, ajh* _Al)
	{
		if (_First != _Last)
		{
			do
			{
				dvz(_First);
				_First = (ajb*)((byte*)_First + 4);
			}
			while (_First != _Last);
		}
	}

	/// <summary>
	/// The Payload sits 72 bytes into the Attribute. dtx is asked only when ele reports nonzero;
	/// otherwise the result is 0.
	/// </summary>
	internal static unsafe byte dvm(Attribute* a)
	{
		Payload* payload = (Payload*)((byte*)a + 72);
		if (ele(payload) != 0)
		{
			return dtx(payload);
		}
		return 0;
	}

	internal static byte dvn()
	{
		return 0;
	}

	internal static unsafe ajh* dvo(ajh* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ajk* dvp(ajk* a, _One_then_variadic_args_t param1, ajh* _Val1)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	/// <summary>
	/// Same loop as dvl. The trailing tag argument is not read.
	/// </summary>
	internal static unsafe void dvq(ajb* _First, ajb* _Last, ajh* _Al, cp param4)
	{
		if (_First != _Last)
		{
			do
			{
				dvz(_First);
				_First = (ajb*)((byte*)_First + 4);
			}
			while (_First != _Last);
		}
	}

	internal static unsafe ajg* dvr(ajg* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	/// <summary>
	/// Returns a unchanged, whatever param2 is.
	/// </summary>
	internal static unsafe ajh* dvs(ajh* a, ajh* param2)
	{
		return a;
	}

	[SpecialName]
	internal static unsafe ajl* dvt(ajl* a, ajl* param2)
	{
		return a;
	}

	internal static unsafe ajb* dvu(ajb* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void dvv(ajh* a, ajb* _Ptr)
	{
		dvz(_Ptr);
	}

	internal static unsafe void dvw(ajl* a, ajb* _Ptr)
	{
		dvz(_Ptr);
	}

	internal static unsafe void dvx(ajl* a, ajb* _Ptr)
	{
		dvz(_Ptr);
	}

	internal static unsafe void* dvy(ajb* a, uint flags)
	{
		dvz(a);
		if ((flags & 1) != 0)
		{
			delete(a, 4u);
		}
		return a;
	}

	/// <summary>
	/// Each slot holds a SMARTAttribute pointer or zero. A zero slot is skipped; otherwise eot runs
	/// and the 88-byte object is deleted. The slot itself is not cleared.
	/// </summary>
	internal static unsafe void dvz(ajb* a)
	{
		SMARTAttribute* attribute = (SMARTAttribute*)(*(uint*)a);
		if (attribute != null)
		{
			eot(attribute);
			delete(attribute, 88u);
		}
	}

	internal static unsafe ajn* dwa(aje* a)
	{
		return (ajn*)a;
	}

	/// <summary>
	/// Same as dvz, but it takes the SMARTAttribute pointer directly rather than the slot holding
	/// it.
	/// </summary>
	internal static unsafe void dwb(ajn* a, SMARTAttribute* _Ptr)
	{
		if (_Ptr != null)
		{
			eot(_Ptr);
			delete(_Ptr, 88u);
		}
	}

	/// <summary>
	/// eot always runs. Bit 0 of flags decides only whether the 88 bytes are also freed.
	/// </summary>
	internal static unsafe void* dwc(SMARTAttribute* a, uint flags)
	{
		eot(a);
		if ((flags & 1) != 0)
		{
			delete(a, 88u);
		}
		return a;
	}

	internal static unsafe ajn* dwd(ajj* a)
	{
		return (ajn*)a;
	}

	/// <summary>
	/// elc always runs. The 8-byte Payload is deleted only when bit 0 of flags is set.
	/// </summary>
	internal static unsafe void* dwe(Payload* a, uint flags)
	{
		elc(a);
		if ((flags & 1) != 0)
		{
			delete(a, 8u);
		}
		return a;
	}

	/// <summary>
	/// Iterator inequality compares the two stored addresses by value. dwx is the matching equality
	/// test.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool dwf(ajo* a, ajo* _Right)
	{
		return *(int*)a != *(int*)_Right;
	}

	internal static unsafe aij* dwh(ajp* a)
	{
		return (aij*)(*(int*)a);
	}

	/// <summary>
	/// ajq uses the same layout as ajc: dwi builds the end iterator from offset 4 and dwj builds
	/// the begin iterator from offset 0.
	/// </summary>
	internal static unsafe ajp* dwi(ajq* a, ajp* b)
	{
		*(int*)b = *(int*)((byte*)a + 4);
		return b;
	}

	internal static unsafe ajp* dwj(ajq* a, ajp* b)
	{
		*(int*)b = *(int*)a;
		return b;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool dwk(ajr* a, ajr* _Right)
	{
		return *(int*)a != *(int*)_Right;
	}

	internal static unsafe ajt* dwm(ajs* a)
	{
		return (ajt*)(*(int*)a);
	}

	/// <summary>
	/// Element count as (last - first) &gt;&gt; 2. For first = 0x3000 and last = 0x300C this gives
	/// 3.
	/// </summary>
	internal static unsafe uint dwn(aju* a)
	{
		return (uint)((*(int*)((byte*)a + 4) - *(int*)a) >> 2);
	}

	internal static unsafe ajs* dwo(aju* a, ajs* b)
	{
		*(int*)b = *(int*)((byte*)a + 4);
		return b;
	}

	internal static unsafe ajs* dwp(aju* a, ajs* b)
	{
		*(int*)b = *(int*)a;
		return b;
	}

	internal static unsafe XmlProperty* dwq(ajt* a)
	{
		return (XmlProperty*)(*(int*)a);
	}

	/// <summary>
	/// True when the holder stores any nonzero pointer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool dwr(aij* a)
	{
		if (*(int*)a == 0)
		{
			return false;
		}
		return true;
	}

	internal static unsafe XmlObject* dws(aij* a)
	{
		return (XmlObject*)(*(int*)a);
	}

	/// <summary>
	/// Move from another holder: _Right is read, then zeroed, then its value is written into a. If
	/// a and _Right are the same holder, the pointer survives, because the write comes after the
	/// zeroing.
	/// </summary>
	internal static unsafe aij* dsx(aij* a, aij* _Right)
	{
		XmlObject* ptr = (XmlObject*)(*(int*)_Right);
		*(int*)_Right = 0;
		*(int*)a = (int)ptr;
		return a;
	}

	internal static unsafe XmlObject* dwt(XmlObject* _Val)
	{
		return _Val;
	}

	internal static unsafe ajt* dwu(ajt* _Val)
	{
		return _Val;
	}

	internal static unsafe aij* dwv(aij* _Val)
	{
		return _Val;
	}

	internal static unsafe XmlProperty** dww(ajy* a)
	{
		return (XmlProperty**)a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool dwx(ajo* a, ajo* _Right)
	{
		return *(int*)a == *(int*)_Right;
	}

	/// <summary>
	/// Advances to the next aij slot, 4 bytes on.
	/// </summary>
	internal static unsafe ajp* dwg(ajp* a)
	{
		*(int*)a = *(int*)a + 4;
		return a;
	}

	internal static unsafe aij* dwy(ajp* a)
	{
		return (aij*)(*(int*)a);
	}

	internal static unsafe ajp* dwz(ajp* a, aij* _Parg, _Container_base0* _Pvector)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	internal static unsafe aij** dxa(ajz* a)
	{
		return (aij**)((byte*)a + 4);
	}

	internal static unsafe aij** dxb(ajz* a)
	{
		return (aij**)a;
	}

	internal static unsafe aka* dxc(ajz* a)
	{
		return (aka*)a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool dxd(ajr* a, ajr* _Right)
	{
		return *(int*)a == *(int*)_Right;
	}

	internal static unsafe ajs* dwl(ajs* a)
	{
		*(int*)a = *(int*)a + 4;
		return a;
	}

	internal static unsafe ajt* dxe(ajs* a)
	{
		return (ajt*)(*(int*)a);
	}

	internal static unsafe ajs* dxf(ajs* a, ajt* _Parg, _Container_base0* _Pvector)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	/// <summary>
	/// ewr returns the same offset-4 address as dxg, and ews returns the same offset-0 address as
	/// dxh.
	/// </summary>
	internal static unsafe ajt** dxg(akb* a)
	{
		return (ajt**)((byte*)a + 4);
	}

	internal static unsafe ajt** ewr(akb* a)
	{
		return (ajt**)((byte*)a + 4);
	}

	internal static unsafe ajt** dxh(akb* a)
	{
		return (ajt**)a;
	}

	internal static unsafe ajt** ews(akb* a)
	{
		return (ajt**)a;
	}

	internal static unsafe akc* dxi(akb* a)
	{
		return (akc*)a;
	}

	/// <summary>
	/// Hands the stored pointer to the caller and empties the holder, so the holder no longer
	/// refers to the object. dxk below reads the pointer without clearing it.
	/// </summary>
	internal static unsafe XmlObject* dxj(aij* a)
	{
		XmlObject* result = (XmlObject*)(*(int*)a);
		*(int*)a = 0;
		return result;
	}

	internal static unsafe XmlObject* dxk(aij* a)
	{
		return (XmlObject*)(*(int*)a);
	}

	internal static unsafe XmlProperty** dxl(akd* a)
	{
		return (XmlProperty**)a;
	}

	internal static unsafe XmlObject** ewo(aik* a)
	{
		return (XmlObject**)a;
	}

	internal static unsafe aka* dxm(ake* a)
	{
		return (aka*)a;
	}

	internal static unsafe void dxn(ajo* a, ajo* param2)
	{
	}

	internal static unsafe ajo* dxo(ajo* a)
	{
		*(int*)a = *(int*)a + 4;
		return a;
	}

	internal static unsafe aij* dxp(ajo* a)
	{
		return (aij*)(*(int*)a);
	}

	internal static unsafe ajo* dxq(ajo* a, aij* _Parg, _Container_base0* _Pvector)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	internal static unsafe akc* dxr(akf* a)
	{
		return (akc*)a;
	}

	internal static unsafe void dxs(ajr* a, ajr* param2)
	{
	}

	internal static unsafe ajr* dxt(ajr* a)
	{
		*(int*)a = *(int*)a + 4;
		return a;
	}

	internal static unsafe ajt* dxu(ajr* a)
	{
		return (ajt*)(*(int*)a);
	}

	internal static unsafe ajr* dxv(ajr* a, ajt* _Parg, _Container_base0* _Pvector)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	internal static unsafe akc* ewt(akb* a)
	{
		return (akc*)a;
	}

	internal static unsafe XmlObject** ewp(aim* a)
	{
		return (XmlObject**)a;
	}

	internal static unsafe akc* ewu(akf* a)
	{
		return (akc*)a;
	}

	/// <summary>
	/// The Feature's AttributeCollection starts 4 bytes in. The lookup of format is forwarded to
	/// dgp and its result returned.
	/// </summary>
	internal static unsafe uint dxw(Feature* a, Attribute* format)
	{
		return dgp((AttributeCollection*)((byte*)a + 4), format);
	}

	internal static unsafe ail* dxx(ail* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Stores the pointer. The extra argument is not read.
	/// </summary>
	internal static unsafe aik* dxy(aik* a, XmlObject* _Ptr, ail* _Dt)
	{
		*(int*)a = (int)_Ptr;
		return a;
	}

	internal static unsafe XmlObject* dxz(XmlObject* _Val)
	{
		return _Val;
	}

	internal static unsafe ajt* dya(ajt* _Val)
	{
		return _Val;
	}

	internal static unsafe aij* dyb(aij* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Copies the pointer out of _Val2. The tag argument and _Val1 are not read.
	/// </summary>
	internal static unsafe aim* dyc(aim* a, _One_then_variadic_args_t param1, ail* _Val1, XmlObject** _Val2)
	{
		*(int*)a = *(int*)_Val2;
		return a;
	}

	/// <summary>
	/// Optimizer counterpart of dss: the handle is freed before the optional 4-byte delete.
	/// </summary>
	internal static unsafe void* dyd(akt* a, uint flags)
	{
		dyf(a);
		if ((flags & 1) != 0)
		{
			delete(a, 4u);
		}
		return a;
	}

	[SecuritySafeCritical]
	internal static unsafe Optimizer dye(akt* a)
	{
		// Valid only while the slot holds a handle from dyg that dyf has not yet freed.
		IntPtr intPtr = new IntPtr(*(int*)a);
		return (Optimizer)((GCHandle)intPtr).Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void dyf(akt* a)
	{
		IntPtr intPtr = new IntPtr(*(int*)a);
		((GCHandle)intPtr).Free();
		*(int*)a = 0;
	}

	/// <summary>
	/// The handle keeps the Optimizer alive until dyf frees it.
	/// </summary>
	internal static unsafe akt* dyg(akt* a, Optimizer t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)a = (int)intPtr.ToPointer();
		return a;
	}

	internal static unsafe em* cak(em* a)
	{
		return a;
	}

	internal static unsafe XmlProperty* dyk(ajt* a)
	{
		return (XmlProperty*)(*(int*)a);
	}

	/// <summary>
	/// Returns the second word of fm as an unsigned value.
	/// </summary>
	internal static unsafe uint dyl(fm* a)
	{
		return (uint)(*(int*)((byte*)a + 4));
	}

	/// <summary>
	/// Builds an iterator from the node pointer in the first word of fm.
	/// </summary>
	internal static unsafe fn* dym(fm* a, fn* b)
	{
		*(int*)b = *(int*)a;
		return b;
	}

	internal static unsafe iy* dyp(ix* a)
	{
		return (iy*)(*(int*)a);
	}

	/// <summary>
	/// The value of a node starts 16 bytes into it, so a node at 0x4000 gives 0x4010. dzb below
	/// applies the same offset to a node pointer directly.
	/// </summary>
	internal static unsafe iz* dyq(fn* a)
	{
		return (iz*)(*(int*)a + 16);
	}

	/// <summary>
	/// Stores the node pointer. The list argument is not read.
	/// </summary>
	internal static unsafe fn* dyr(fn* a, iy* _Pnode, ja* _Plist)
	{
		*(int*)a = (int)_Pnode;
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool dys(bo* a, bo* _Right)
	{
		return *(int*)a == *(int*)_Right;
	}

	/// <summary>
	/// Advances by letting dzq update the same word, treating the bo as an ix.
	/// </summary>
	internal static unsafe bo* dyt(bo* a)
	{
		dzq((ix*)a);
		return a;
	}

	internal static unsafe bo* dyu(bo* a, iy* _Pnode, ja* _Plist)
	{
		*(int*)a = (int)_Pnode;
		return a;
	}

	/// <summary>
	/// Forwards the node buffer to bzl with an element size of 64 bytes.
	/// </summary>
	internal static unsafe void dyv(jb* a, iy* _Ptr, uint _Count)
	{
		bzl((void*)_Ptr, _Count, 64u);
	}

	/// <summary>
	/// dyw and ewv both return the word at offset 4. dyx and eww both return the node pointer at
	/// offset 0.
	/// </summary>
	internal static unsafe uint* dyw(jc* a)
	{
		return (uint*)((byte*)a + 4);
	}

	internal static unsafe uint* ewv(jc* a)
	{
		return (uint*)((byte*)a + 4);
	}

	internal static unsafe iy** dyx(jc* a)
	{
		return (iy**)a;
	}

	internal static unsafe iy** eww(jc* a)
	{
		return (iy**)a;
	}

	internal static unsafe ja* dyy(jc* a)
	{
		return (ja*)a;
	}

	internal static unsafe ja* ewx(jc* a)
	{
		return (ja*)a;
	}

	internal static unsafe jb* dyz(jc* a)
	{
		return (jb*)a;
	}

	internal static unsafe jd* dza(jc* a)
	{
		return (jd*)a;
	}

	internal static unsafe jd* ewz(jc* a)
	{
		return (jd*)a;
	}

	internal static unsafe iz* dzb(iy* _Pnode)
	{
		return (iz*)((byte*)_Pnode + 16);
	}
}
