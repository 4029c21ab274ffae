using System;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF
{
	/// <summary>
	/// Критическая секция для защиты кода работы с библиотекой iTextSharp при экспорте в формат PDF, 
	/// так как библиотека не является потокобезопасной.
	/// </summary>
	internal sealed class RenderPdfCriticalSection : IDisposable
	{
		private static readonly object SyncRoot = new object();
		private bool _lock;

		public void Enter()
		{
			if (!DocEngineConfiguration.Settings.AllowParallelPdfRenderingInITextSharpByIntroducingInstability)
			{
				// Monitor.Enter sets _lock only once the lock is held, so Dispose releases only
				// what was taken. With parallel rendering allowed, both do nothing.
				System.Threading.Monitor.Enter(SyncRoot, ref _lock);
			}
		}

		public void Dispose()
		{
			if (_lock)
			{
				System.Threading.Monitor.Exit(SyncRoot);
			}
		}
	}
}
