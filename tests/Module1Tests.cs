/*
 * Drives Module1's native helpers against blocks built by hand from the heap's @new, then checks
 * the results and the change in liveBlocks. New, Set and Word write and read 32-bit words at byte
 * offsets. NewAttribute and NewVector use them to assemble an 88-byte attribute and a three-word
 * vector. Each test takes a liveBlocks snapshot before the calls under test and asserts the
 * difference, so block counts below are relative to it. Casting addresses to int holds only
 * because the heap maps below 2 GB.
 */
using System.Collections.Generic;
using ManagedPRIROVEX;
using prirovex.core;
using prirovex.core.xml;
using prirovex.features;
using prirovex.features.smart;
using Xunit;
using Attribute = prirovex.core.Attribute;

// The tests read the heap's live count, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class Module1Tests
{
	private static byte* New(uint size)
	{
		return (byte*)Module1.@new(size);
	}

	private static void Set(void* p, int offset, void* value)
	{
		*(int*)((byte*)p + offset) = (int)value;
	}

	private static int Word(void* p, int offset)
	{
		return *(int*)((byte*)p + offset);
	}

	/// <summary>
	/// An 88-byte SMART attribute whose payload at offset 72 holds the given bytes.
	/// </summary>
	private static byte* NewAttribute(params byte[] bytes)
	{
		byte* attribute = New(88);
		// With no bytes the payload words stay zero, since fresh anonymous mappings are
		// zero-filled, so readers see an empty payload.
		if (bytes.Length != 0)
		{
			byte* data = New((uint)bytes.Length);
			for (int i = 0; i < bytes.Length; i++)
			{
				data[i] = bytes[i];
			}
			Set(attribute, 72, data);
			*(int*)(attribute + 76) = bytes.Length;
		}
		return attribute;
	}

	/// <summary>
	/// A 12-byte vector over a new buffer of capacity slots, the first ones holding items.
	/// </summary>
	private static byte* NewVector(int capacity, params int[] items)
	{
		// Capacity 4 with two items gives the words buffer, buffer+8 and buffer+16.
		byte* buffer = New((uint)(capacity * 4));
		for (int i = 0; i < items.Length; i++)
		{
			*(int*)(buffer + i * 4) = items[i];
		}
		byte* vector = New(12);
		Set(vector, 0, buffer);
		Set(vector, 4, buffer + items.Length * 4);
		Set(vector, 8, buffer + capacity * 4);
		return vector;
	}

	[Fact]
	public void SharedOwnersAreDroppedAndTheLastFreesTheBlock()
	{
		byte* block = New(4);
		*(int*)block = 2;
		byte* elements = New(24);
		Set(elements, 4, block);
		Set(elements, 12, block);
		int live = Module1.liveBlocks;
		// Drops only the first element's owner: the count falls from 2 to 1 and nothing is freed.
		Module1.dru(null, (agt*)elements);
		Assert.Equal(1, *(int*)block);
		Assert.Equal(live, Module1.liveBlocks);
		*(int*)block = 2;
		// The third element has a zero block word and is skipped.
		Module1.drs((ahe*)elements, (ahe*)(elements + 24), null, default(cp));
		// Across all three elements the two set ones drop the count 2, 1, 0, freeing the block
		// once.
		Assert.Equal(live - 1, Module1.liveBlocks);

		byte* kept = New(8);
		byte* freed = New(8);
		Set(kept, 4, New(4));
		Set(freed, 4, New(4));
		*(int*)Word(kept, 4) = 1;
		*(int*)Word(freed, 4) = 1;
		live = Module1.liveBlocks;
		// With 0 only the owned block is freed; with 1 the 8-byte element goes too, so the second
		// call costs two blocks.
		Module1.dsj((agt*)kept, 0u);
		Assert.Equal(live - 1, Module1.liveBlocks);
		Module1.dsj((agt*)freed, 1u);
		Assert.Equal(live - 3, Module1.liveBlocks);
	}

	[Fact]
	public void ManagedObjectsAreRootedInSlots()
	{
		var scan = new DiagnosticScan();
		var update = new FirmwareUpdate();
		var optimizer = new Optimizer();
		aii* scanSlot = (aii*)New(4);
		aiu* updateSlot = (aiu*)New(4);
		akt* optimizerSlot = (akt*)New(4);
		// Each store returns its slot, so reading it straight back yields the same reference.
		Assert.Same(scan, Module1.dst(Module1.dsv(scanSlot, scan)));
		Assert.Same(update, Module1.dtm(Module1.dto(updateSlot, update)));
		Assert.Same(optimizer, Module1.dye(Module1.dyg(optimizerSlot, optimizer)));
		// Clearing zeroes each slot word, which the assertion checks with a single OR.
		Module1.dsu(scanSlot);
		Module1.dtn(updateSlot);
		Module1.dyf(optimizerSlot);
		Assert.Equal(0, Word(scanSlot, 0) | Word(updateSlot, 0) | Word(optimizerSlot, 0));

		int live = Module1.liveBlocks;
		// Passing 1 also frees the 4-byte slot block, one block per call.
		Module1.dss(Module1.dsv(scanSlot, scan), 1u);
		Module1.dtl(Module1.dto(updateSlot, update), 1u);
		Module1.dyd(Module1.dyg(optimizerSlot, optimizer), 1u);
		Assert.Equal(live - 3, Module1.liveBlocks);
	}

	[Fact]
	public void OwnedXmlObjectSlotsMoveAndRelease()
	{
		XmlObject* xml = (XmlObject*)New(4);
		aij* source = (aij*)New(4);
		aij* target = (aij*)New(4);
		// The XmlObject* overload stores the address; the aij* overload below moves it and zeroes
		// the source.
		Assert.True(xml == Module1.dsz(Module1.dsx(source, xml)));
		Module1.dsx(target, source);
		Assert.Equal(0, Word(source, 0));
		Assert.True(xml == Module1.dws(target));
		// dws reads without taking; dwr is true while the slot is nonzero, and dxj hands the
		// address back and zeroes the slot.
		Assert.True(Module1.dwr(target));
		Assert.True(xml == Module1.dxj(target));
		Assert.Equal(0, Word(target, 0));
		Assert.False(Module1.dwr(target));
	}

	[Fact]
	public void OwnedSmartAttributesAreWalkedMovedAndTidied()
	{
		int live = Module1.liveBlocks;
		byte* first = NewAttribute(7, 8);
		byte* second = NewAttribute(9);
		ajc* vector = (ajc*)NewVector(4, (int)first, (int)second);
		ajc* moved = (ajc*)New(12);
		// Moving leaves all three source words zero, so tidying the source later frees nothing.
		Module1.duf(moved, vector);
		Assert.Equal(0, Word(vector, 0) | Word(vector, 4) | Word(vector, 8));

		var seen = new List<int>();
		aja it;
		aja end;
		Module1.dud(moved, &it);
		Module1.duc(moved, &end);
		// duj is true at the end, so this loop runs while it is false, unlike the dwk and dwf
		// walks below.
		for (; !Module1.duj((aiz*)&it, (aiz*)&end); Module1.dua(&it))
		{
			seen.Add((int)Module1.dug(Module1.dub(&it)));
		}
		Assert.Equal(new[] { (int)first, (int)second }, seen);

		// A null first means nothing to free.
		Module1.duq(vector);
		// Tidying frees both attributes, both payload data blocks and the buffer, five of the
		// seven blocks made here, and zeroes the vector's words.
		Module1.duq(moved);
		Assert.Equal(0, Word(moved, 0) | Word(moved, 4) | Word(moved, 8));
		// Only the two 12-byte vectors themselves are left.
		Assert.Equal(live + 2, Module1.liveBlocks);
	}

	[Fact]
	public void PayloadsAreReadAndEnded()
	{
		Assert.Equal(7, Module1.dvm((Attribute*)NewAttribute(7, 8)));
		// An attribute with an all-zero payload reads as 0.
		Assert.Equal(0, Module1.dvm((Attribute*)NewAttribute()));

		Payload* payload = (Payload*)(NewAttribute(5) + 72);
		Payload* owned = (Payload*)New(8);
		*(long*)owned = *(long*)payload;
		int live = Module1.liveBlocks;
		// Ending the copy frees the one-byte data block and, with 1, the 8-byte copy itself: two
		// blocks.
		Module1.dwe(owned, 1u);
		Assert.Equal(live - 2, Module1.liveBlocks);
	}

	[Fact]
	public void XmlPropertyPointersAreCountedAndWalked()
	{
		aju* vector = (aju*)NewVector(3, 0x100, 0x200, 0x300);
		// Three items fill the capacity of three, so last equals end and the count is 3.
		Assert.Equal(3u, Module1.dwn(vector));
		var seen = new List<int>();
		ajs it;
		ajs end;
		Module1.dwp(vector, &it);
		Module1.dwo(vector, &end);
		// dwk is true while the iterator differs from end.
		for (; Module1.dwk((ajr*)&it, (ajr*)&end); Module1.dwl(&it))
		{
			seen.Add((int)Module1.dwq(Module1.dwm(&it)));
		}
		Assert.Equal(new[] { 0x100, 0x200, 0x300 }, seen);
	}

	[Fact]
	public void OwnedXmlObjectSlotsAreWalked()
	{
		ajq* vector = (ajq*)NewVector(2, 0x100, 0x200);
		var seen = new List<int>();
		ajp it;
		ajp end;
		Module1.dwj(vector, &it);
		Module1.dwi(vector, &end);
		// dwf, like dwk, is true while items remain.
		for (; Module1.dwf((ajo*)&it, (ajo*)&end); Module1.dwg(&it))
		{
			seen.Add((int)Module1.dxk(Module1.dwh(&it)));
		}
		Assert.Equal(new[] { 0x100, 0x200 }, seen);
	}

	[Fact]
	public void FeatureFindsAnAttributeIndex()
	{
		byte* feature = New(16);
		byte* collection = NewVector(4, 0x100, 0x200);
		*(long*)(feature + 4) = *(long*)collection;
		// The first two words are copied as one long, then the end word; dxw returns 1 for 0x200
		// and the count, 2, for the absent 0x300.
		Set(feature, 12, (void*)Word(collection, 8));
		Assert.Equal(1u, Module1.dxw((Feature*)feature, (Attribute*)0x200));
		Assert.Equal(2u, Module1.dxw((Feature*)feature, (Attribute*)0x300));
	}

	[Fact]
	public void ListIsWalkedFromItsHeadAndFreed()
	{
		byte* head = New(64);
		byte* first = New(64);
		byte* second = New(64);
		Set(head, 0, first);
		Set(first, 0, second);
		// Word 0 links each 64-byte block to the next and the last one back to head, a ring of
		// three.
		Set(second, 0, head);
		byte* list = New(8);
		Set(list, 0, head);
		*(int*)(list + 4) = 2;
		Assert.Equal(2u, Module1.dyl((fm*)list));

		fn start;
		fn it;
		Module1.dym((fm*)list, &start);
		Module1.dym((fm*)list, &it);
		Module1.dyt((bo*)&it);
		// Each step follows word 0, and dyq yields the reached block's address plus 16.
		Assert.True(first + 16 == Module1.dyq(&it));
		Module1.dyt((bo*)&it);
		Assert.True(second + 16 == Module1.dyq(&it));
		Assert.False(Module1.dys((bo*)&it, (bo*)&start));
		Module1.dyt((bo*)&it);
		// A third step wraps round to head, so the iterator equals start again.
		Assert.True(Module1.dys((bo*)&it, (bo*)&start));

		int live = Module1.liveBlocks;
		// Each call frees one 64-byte block, three in all.
		Module1.dyv(null, (iy*)head, 1u);
		Module1.dyv(null, (iy*)first, 1u);
		Module1.dyv(null, (iy*)second, 1u);
		Assert.Equal(live - 3, Module1.liveBlocks);
	}
}
