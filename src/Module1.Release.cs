using System.Threading;
using prirovex.core;
using prirovex.features.smart;
using Attribute = prirovex.core.Attribute;

internal partial class Module1
{
	/// <summary>
	/// The word is the address of a shared block whose first int counts its owners. Drops one
	/// owner; the last one frees the block.
	/// </summary>
	internal static unsafe void cts(uint block)
	{
		if (Interlocked.Decrement(ref *(int*)block) == 0)
		{
			delete((void*)block, 4u);
		}
	}

	internal static unsafe void bzl(void* _Ptr, uint _Count, uint _Sz)
	{
		delete(_Ptr, _Count * _Sz);
	}

	internal static unsafe uint ele(Payload* a)
	{
		return *(uint*)((byte*)a + 4);
	}

	internal static unsafe byte dtx(Payload* a)
	{
		return *(byte*)(*(int*)a);
	}

	/// <summary>
	/// Frees the payload's bytes, when it has any, and leaves it empty.
	/// </summary>
	internal static unsafe void elc(Payload* a)
	{
		uint num = *(uint*)a;
		if (num != 0)
		{
			delete((void*)num, *(uint*)((byte*)a + 4));
		}
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
	}

	internal static unsafe void eot(SMARTAttribute* a)
	{
		elc((Payload*)((byte*)a + 72));
	}

	/// <summary>
	/// The index of the slot in [first, last) that holds format, or the count of slots when none
	/// does.
	/// </summary>
	internal static unsafe uint dgp(AttributeCollection* a, Attribute* format)
	{
		int* slot = (int*)(*(int*)a);
		int* last = (int*)(*(int*)((byte*)a + 4));
		uint index = 0;
		while (slot != last && *slot != (int)format)
		{
			slot++;
			index++;
		}
		return index;
	}

	internal static unsafe void dzq(ix* a)
	{
		*(int*)a = *(int*)(*(int*)a);
	}
}
