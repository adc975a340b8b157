// Stand-in for the C runtime heap of the 32-bit program: its operator new and sized operator delete. Module1 keeps
// addresses in 4-byte words, so each block is mapped with libc's mmap at a hint below 2 GB.
using System;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1
{
	/// <summary>
	/// The blocks handed out by @new and not yet freed by delete.
	/// </summary>
	internal static int liveBlocks;

	private static long nextHint = 0x10000000;

	[DllImport("libc")]
	private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

	[DllImport("libc")]
	private static extern int munmap(IntPtr addr, UIntPtr length);

	internal static unsafe void* @new(uint _Size)
	{
		long size = (_Size + 0xFFFL) & ~0xFFFL;
		while (true)
		{
			long hint = Interlocked.Add(ref nextHint, size) - size;
			// PROT_READ|PROT_WRITE, MAP_PRIVATE|MAP_ANONYMOUS|MAP_FIXED_NOREPLACE: a taken hint fails, and the next is tried.
			IntPtr block = mmap(new IntPtr(hint), new UIntPtr((ulong)size), 3, 0x22 | 0x100000, -1, IntPtr.Zero);
			if (block != new IntPtr(-1))
			{
				Interlocked.Increment(ref liveBlocks);
				return (void*)block;
			}
		}
	}

	internal static unsafe void delete(void* _Ptr, uint _Size)
	{
		munmap((IntPtr)_Ptr, new UIntPtr(_Size));
		Interlocked.Decrement(ref liveBlocks);
	}
}
