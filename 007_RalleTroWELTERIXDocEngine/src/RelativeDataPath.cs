/*
 * A data path marked as relative; its normalized form and its parent path are also built as
 * relative paths.
 */
using System.Xml.XPath;

namespace RalleTro.WELTERIX.DocEngine
{
    public class RelativeDataPath : DataPath
    {
        private RelativeDataPath _normalizedDataPath = null;


        protected internal RelativeDataPath(string[] pathComponents, bool normalize) : base(pathComponents, normalize)
        { 
        }

        public override bool Relative
        {
            get { return true; }
        }

        /// <summary>
        /// Returns itself when already normalized. Otherwise it builds the normalized copy once,
        /// under a lock on this object, and caches it, so later calls return the same instance.
        /// </summary>
        protected override DataPath NormalizedDataPath
        {
            get
            {
                lock (this)
                {
                    if (Normalized)
                    {
                        return this;
                    }
                    else
                    {
                        if (_normalizedDataPath == null)
                        {
                            _normalizedDataPath = new RelativeDataPath(PathComponents, true);
                        }

                        return _normalizedDataPath;
                    }
                }
            }
        }

        /// <summary>
        /// Each call returns a new, normalized relative path.
        /// </summary>
        public override DataPath GetThisPathWithoutLastPathComponent()
        {
            string[] pcWithoutLast = GetPathComponentsWithoutLastComponent();
            return new RelativeDataPath(pcWithoutLast, true);
        }
    }
}
