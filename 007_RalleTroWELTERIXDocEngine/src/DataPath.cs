/*
 * Keeps a parsed data path as a non-null array of components with no empty strings, and leaves the
 * absolute or relative kind to the two subclasses. Parse splits a string on '/', and its first
 * character decides the kind. Normalizing folds "." and ".." once, at construction. Equality and
 * hashing compare the kinds and the normalized components of the two paths. Combine appends a
 * relative path and builds a new normalized path of the same kind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace RalleTro.WELTERIX.DocEngine
{
    /// <summary>
    /// Path to a group or data node of a representation: components separated by '/', a leading '/'
    /// makes the path absolute. Components are names, indexes "[n]", "." , ".." and "*" or "[*]".
    /// </summary>
    public abstract class DataPath
    {
        private const char PathSeparator = '/';
        private const string StepToCurrent = ".";
        private const string StepToParent = "..";
        private const string StepToAllChildren = "*";
        private const string IndexedStepToAllChildren = "[*]";

        /// <summary>
        /// Both shared paths have no components, so the root prints as "/" and the empty path
        /// prints as "".
        /// </summary>
        private static readonly DataPath TheRootPath = new AbsoluteDataPath(new string[0], true);
        private static readonly DataPath TheEmptyPath = new RelativeDataPath(new string[0], true);

        private readonly string[] _pathComponents;
        private readonly bool _normalized;

        protected internal DataPath(string[] pathComponents, bool normalize)
        {
            if (pathComponents == null)
            {
                throw new ArgumentNullException("pathComponents");
            }
            // Split leaves empty pieces for leading, trailing or doubled separators. Dropping them
            // here means "/a//b/" yields just the components a and b.
            string[] components = pathComponents.Where(c => !string.IsNullOrEmpty(c)).ToArray();
            _pathComponents = normalize ? Normalize(components) : components;
            // Records whether Normalize was applied. AbsoluteDataPath returns itself from
            // NormalizedDataPath when this is set.
            _normalized = normalize;
        }

        public static DataPath RootPath
        {
            get { return TheRootPath; }
        }

        public static DataPath EmptyPath
        {
            get { return TheEmptyPath; }
        }

        public abstract bool Relative { get; }

        public bool Normalized
        {
            get { return _normalized; }
        }

        protected abstract DataPath NormalizedDataPath { get; }

        public string[] PathComponents
        {
            get { return _pathComponents; }
        }

        public string LastPathComponent
        {
            // Returns null rather than throwing for a path with no components, such as the root.
            get { return _pathComponents.Length == 0 ? null : _pathComponents[_pathComponents.Length - 1]; }
        }

        public string PathAsString
        {
            get
            {
                string path = string.Join(PathSeparator.ToString(), _pathComponents);
                // Components a and b give "a/b" for a relative path and "/a/b" for an absolute
                // one.
                return Relative ? path : PathSeparator + path;
            }
        }

        public abstract DataPath GetThisPathWithoutLastPathComponent();

        protected string[] GetPathComponentsWithoutLastComponent()
        {
            // For an empty path the count is zero, so the result is an empty array rather than an
            // error.
            return _pathComponents.Take(Math.Max(0, _pathComponents.Length - 1)).ToArray();
        }

        public static DataPath Parse(string path)
        {
            return Parse(path, true);
        }

        /// <summary>
        /// A null or empty string throws ArgumentException.
        /// </summary>
        public static DataPath Parse(string path, bool normalize)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("Путь к данным не задан", "path");
            }
            // Splitting "/a/b" gives "", "a" and "b". The constructor drops the leading empty
            // piece, so only the first character records that the path is absolute.
            string[] components = path.Split(PathSeparator);
            if (path[0] == PathSeparator)
            {
                return new AbsoluteDataPath(components, normalize);
            }
            return new RelativeDataPath(components, normalize);
        }

        public static RelativeDataPath CreateIndexedPath(int index)
        {
            // The single component is normalized like any other relative path, so a built name of
            // "." or ".." would be folded.
            return new RelativeDataPath(new[] { IndexedGroupUtils.BuildIndexedName(index) }, true);
        }

        public static bool IsStepToCurrent(string pathComponent)
        {
            return pathComponent == StepToCurrent;
        }

        public static bool IsStepToParent(string pathComponent)
        {
            return pathComponent == StepToParent;
        }

        public static bool IsStepToAllChildren(string pathComponent)
        {
            return pathComponent == StepToAllChildren || pathComponent == IndexedStepToAllChildren;
        }

        public static bool TryToExtractIndex(string pathComponent, out int index)
        {
            index = -1;
            // Accepts only a bracketed run of digits. NumberStyles.None rejects signs and spaces,
            // so "[3]" gives 3, while "[]", "[-1]" and "[*]" give false. The index is -1 when the
            // bracket checks fail and 0 when the number does not parse, which includes overflow.
            return pathComponent != null && pathComponent.Length > 2 && pathComponent[0] == '['
                   && pathComponent[pathComponent.Length - 1] == ']'
                   && int.TryParse(pathComponent.Substring(1, pathComponent.Length - 2), NumberStyles.None,
                                   CultureInfo.InvariantCulture, out index);
        }

        /// <summary>
        /// An absolute path is returned as it is; a relative one is appended to this path, which
        /// keeps its kind.
        /// </summary>
        public DataPath Combine(DataPath other)
        {
            if (other == null)
            {
                return this;
            }
            if (!other.Relative)
            {
                return other;
            }
            // The joined components are always renormalized. For example, "/a/b" combined with
            // "../c" gives the components a, b, .., c, which fold to the absolute path "/a/c".
            string[] components = _pathComponents.Concat(other._pathComponents).ToArray();
            return Relative
                       ? (DataPath)new RelativeDataPath(components, true)
                       : new AbsoluteDataPath(components, true);
        }

        /// <summary>
        /// A null base path means the root path.
        /// </summary>
        public static DataPath Combine(AbsoluteDataPath basePath, RelativeDataPath relativePath)
        {
            return (basePath ?? RootPath).Combine(relativePath);
        }

        /// <summary>
        /// Drops "." and folds "name/.."; a ".." with nothing to fold stays.
        /// </summary>
        private static string[] Normalize(IEnumerable<string> components)
        {
            var result = new List<string>();
            foreach (string component in components)
            {
                if (IsStepToCurrent(component))
                {
                    continue;
                }
                // A ".." is added instead of folded when nothing is kept before it or the previous
                // kept step is also "..". So "../../a" stays as it is, and "a/../.." becomes "..".
                if (IsStepToParent(component) && result.Count > 0 && !IsStepToParent(result[result.Count - 1]))
                {
                    result.RemoveAt(result.Count - 1);
                    continue;
                }
                result.Add(component);
            }
            return result.ToArray();
        }

        public override bool Equals(object obj)
        {
            var other = obj as DataPath;
            // The kinds must match first, so "/a" never equals "a". The components are compared
            // after normalization, so "a/x/../b" equals "a/b".
            return other != null && other.Relative == Relative
                   && NormalizedDataPath._pathComponents.SequenceEqual(other.NormalizedDataPath._pathComponents);
        }

        public override int GetHashCode()
        {
            // The seed differs by kind, and each normalized component is folded in with factor 31.
            // This matches Equals, so paths that are equal also hash alike.
            int hash = Relative ? 1 : 2;
            foreach (string component in NormalizedDataPath._pathComponents)
            {
                hash = hash * 31 + component.GetHashCode();
            }
            return hash;
        }

        public override string ToString()
        {
            return PathAsString;
        }

        public static explicit operator string(DataPath path)
        {
            // A null path converts to null instead of throwing.
            return path == null ? null : path.PathAsString;
        }
    }
}
