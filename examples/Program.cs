using System;
using ManagedPRIROVEX;
using prirovex.features;
using Attribute = prirovex.core.Attribute;

// What a caller of Module1 does: looks up and reads SMART attributes of a feature, tidies the vector that owns them,
// and roots a managed scan in a 4-byte slot. All native memory comes from the heap stand-in.
internal static unsafe class Program
{
	private static int* Words(uint count)
	{
		return (int*)Module1.@new(count * 4);
	}

	private static int* NewAttribute(byte first, byte second)
	{
		int* attribute = Words(22);
		byte* bytes = (byte*)Module1.@new(2);
		bytes[0] = first;
		bytes[1] = second;
		attribute[18] = (int)bytes;
		attribute[19] = 2;
		return attribute;
	}

	private static void Main()
	{
		int live = Module1.liveBlocks;
		int* buffer = Words(2);
		buffer[0] = (int)NewAttribute(0xC2, 0x01);
		buffer[1] = (int)NewAttribute(0x05, 0x00);
		int* feature = Words(4);
		feature[1] = (int)buffer;
		feature[2] = feature[3] = (int)(buffer + 2);

		Console.WriteLine("index of the second attribute: " + Module1.dxw((Feature*)feature, (Attribute*)buffer[1]));
		Console.WriteLine("first payload bytes: 0x{0:X2} 0x{1:X2}",
			Module1.dvm((Attribute*)buffer[0]), Module1.dvm((Attribute*)buffer[1]));

		Console.WriteLine("live blocks before tidying: " + (Module1.liveBlocks - live));
		Module1.duq((ajc*)(feature + 1));
		Console.WriteLine("live blocks after tidying: " + (Module1.liveBlocks - live));

		var scan = new DiagnosticScan();
		aii* slot = (aii*)Words(1);
		Module1.dsv(slot, scan);
		Console.WriteLine("scan read back from its slot: " + ReferenceEquals(scan, Module1.dst(slot)));
		Module1.dss(slot, 1u);
		Console.WriteLine("live blocks after freeing the slot: " + (Module1.liveBlocks - live));
	}
}
