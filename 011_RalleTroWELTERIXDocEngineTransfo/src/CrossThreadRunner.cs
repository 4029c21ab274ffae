using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF
{
    /// <summary>
    /// Выполняет действие в отдельном потоке STA (его требуют элементы WPF) и ждет завершения
    /// </summary>
    internal class CrossThreadRunner
    {
        /// <summary>
        /// Исключение действия передается вызывающему потоку.
        /// </summary>
        public void RunInSTA(Action<object> action, object parameter)
        {
            ExceptionDispatchInfo error = null;
            var thread = new Thread(() =>
                {
                    try
                    {
                        action(parameter);
                    }
                    catch (Exception ex)
                    {
                        error = ExceptionDispatchInfo.Capture(ex);
                    }
                });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                error.Throw();
            }
        }
    }
}
