/*
 * Temporarily publishes the nearest dynamic indexes of a row path as environment values on a
 * DataExtractor. It gathers every registration into one disposable, so a single Dispose releases
 * all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RalleTro.WELTERIX.DocEngine.ExLang.Utility;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;
    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

    internal static class DataExtractorExtensions
    {
        public static IDisposable SetDynamicIndexesTemp(this DataExtractor dataExtractor, DataPath rowPath)
        {
            var indexes = BoundToUtil.GetNearestDynamicIndexes(rowPath);
            // The capacity is Length + 1 because the first index is registered twice: once under
            // the plain name and once under [0].
            var disps = new List<IDisposable>(indexes.Length + 1);
            for (var i = 0; i < indexes.Length; i++)
            {
                var index = indexes[i];
                if (i == 0)
                {
                    disps.Add(dataExtractor.AddEnvironmentTemp("@NearestDynamicIndex", (index + 1).ToString()));
                }

                // Values are stored one-based. For example, indexes [2, 5] give
                // @NearestDynamicIndex = "3", @NearestDynamicIndex[0] = "3" and
                // @NearestDynamicIndex[-1] = "6". With no indexes, nothing is added and disposing
                // the result does nothing.
                disps.Add(dataExtractor.AddEnvironmentTemp(string.Format("@NearestDynamicIndex[{0}]", -i), (index + 1).ToString()));
            }

            return new CompositeDisposable(disps.ToArray());
        }

        private class CompositeDisposable : IDisposable
        {
            private readonly IDisposable[] _disposables;

            public CompositeDisposable(params IDisposable[] disposables)
            {
                _disposables = disposables;
            }

            public void Dispose()
            {
                // Disposes the registrations in the order they were added. If one Dispose throws,
                // the ones after it are not disposed.
                foreach (var disp in _disposables)
                {
                    disp.Dispose();
                }
            }
        }
    }
}
