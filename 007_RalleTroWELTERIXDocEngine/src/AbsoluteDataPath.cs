/*
 * Represents the absolute kind of DataPath: Relative is always false, so the string form gains a
 * leading '/'. It caches one normalized copy, because equality and hashing go through
 * NormalizedDataPath on every call.
 */
namespace RalleTro.WELTERIX.DocEngine
{
    public class AbsoluteDataPath : DataPath
    {
        private AbsoluteDataPath _normalizedDataPath = null;

        protected internal AbsoluteDataPath(string[] pathComponents, bool normalize) : base(pathComponents, normalize)
        {
        }

        public override bool Relative
        {
            get { return false; }
        }

        protected override DataPath NormalizedDataPath
        {
            get
            {
                // The lock keeps concurrent callers from each building a copy. A path built with
                // normalization serves as its own normalized form.
                lock (this)
                {
                    if (Normalized)
                    {
                        return this;
                    }
                    if (_normalizedDataPath == null)
                    {
                        _normalizedDataPath = new AbsoluteDataPath(PathComponents, true);
                    }
                    return _normalizedDataPath;
                }
            }
        }

        public override DataPath GetThisPathWithoutLastPathComponent()
        {
            return new AbsoluteDataPath(GetPathComponentsWithoutLastComponent(), true);
        }
    }
}
