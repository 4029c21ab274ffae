/*
 * Optional memory and timing profiler: every method is marked Conditional on PROFILER, so without
 * that symbol calls to them are omitted. Initialize, run from the static constructor, records GC
 * collection counts, opens four CLR memory performance counters for the current process and starts
 * a stopwatch. Each TakeSnapshot then appends one line to profile.txt with the differences since
 * the previous snapshot and resets the baseline.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF
{
	static internal class Profiler
	{
		private static Stopwatch Timer;
		private static int OldGc0Count;
		private static int OldGc1Count;
		private static int OldGc2Count;
		private static PerformanceCounter Counter0;
		private static PerformanceCounter Counter1;
		private static PerformanceCounter Counter2;
		private static PerformanceCounter Counter3;

		static Profiler()
		{
			Initialize();
		}

		[Conditional("PROFILER")]
		private static void Initialize()
		{
			OldGc0Count = GC.CollectionCount(0);
			OldGc1Count = GC.CollectionCount(1);
			OldGc2Count = GC.CollectionCount(2);
			Counter0 = new PerformanceCounter("Память CLR .NET", "Размер кучи поколения 0", Process.GetCurrentProcess().ProcessName, readOnly: true);
			Counter1 = new PerformanceCounter("Память CLR .NET", "Размер кучи поколения 1", Process.GetCurrentProcess().ProcessName, readOnly: true);
			Counter2 = new PerformanceCounter("Память CLR .NET", "Размер кучи поколения 2", Process.GetCurrentProcess().ProcessName, readOnly: true);
			Counter3 = new PerformanceCounter("Память CLR .NET", "Размер кучи для массивных объектов", Process.GetCurrentProcess().ProcessName, readOnly: true);
			Timer = Stopwatch.StartNew();
		}

		/// <summary>
		/// Делает снимок потребления памяти кода. И пишет разницу с предыдущим снимком в отчет.
		/// </summary>
		/// <param name="snapshotName">Имя снимка.</param>
		[Conditional("PROFILER")]
		public static void TakeSnapshot(string snapshotName)
		{
			// Stopping first keeps the snapshot's own work, including the forced collections
			// below, out of the elapsed time.
			Timer.Stop();
			// Converts bytes to mebibytes: 3145728 gives 3.
			var v0 = Counter0.NextValue() / 1024 / 1024;
			var v1 = Counter1.NextValue() / 1024 / 1024;
			var v2 = Counter2.NextValue() / 1024 / 1024;
			var v3 = Counter3.NextValue() / 1024 / 1024;
			// Counts are read before the forced collections, so those do not appear in this line's
			// deltas.
			var gc0Count = GC.CollectionCount(0);
			var gc1Count = GC.CollectionCount(1);
			var gc2Count = GC.CollectionCount(2);
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
			File.AppendAllText(@"profile.txt",
							   $"{snapshotName} | {GC.GetTotalMemory(false) / 1024f / 1024f:0.###} | {Timer.Elapsed.TotalSeconds:0.###} | {gc0Count - OldGc0Count} | {gc1Count - OldGc1Count} | {gc2Count - OldGc2Count} | {v0:0.###} | {v1:0.###} | {v2:0.###} | {v3:0.###}{Environment.NewLine}");
			// Re-reading after GC.Collect makes the next snapshot's deltas exclude the two forced
			// collections.
			OldGc0Count = GC.CollectionCount(0);
			OldGc1Count = GC.CollectionCount(1);
			OldGc2Count = GC.CollectionCount(2);
			Timer.Restart();
		}

		[Conditional("PROFILER")]
		public static void Reset()
		{
			Timer.Restart();
		}
	}
}
