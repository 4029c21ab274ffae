/*
 * Records the steps of a walk through a tree of elements. A simple trace is one named component
 * with no children to walk. A joint trace is a wildcard step over indexed children and hands them
 * out one at a time through NextChild, naming each by its index. Create pads a joint trace's
 * children with nulls, so the walk yields at least minCount entries.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace RalleTro.WELTERIX.DocEngine
{
    [DebuggerDisplay("{Name}")]
    internal abstract class PathTrace<T> where T: class
    {
        protected PathTrace(T element)
        {
            Element = element;
        }

        public T Element { get; private set; }

        public abstract string Component { get; }

        public abstract bool IsJoint { get; }

        public abstract bool IsChildrenLeft { get; }

        private string Name
        {
            // This is the debugger label. A joint trace shows "[*] with" followed by its current
            // index component.
            get { return IsJoint ? "[*] with " + this.Component : this.Component; }
        }

        public abstract T NextChild();
    }

    internal class PathTrace
    {
        public static PathTrace<T> Create<T>(string component, T element) where T : class
        {
            return new SimplePathTrace<T>(component, element);
        }

        public static PathTrace<T> Create<T>(T element, IEnumerable<T> children, int minCount) where T : class
        {
            var queue = new Queue<T>(children);
            // If the children already reach minCount, this is zero or negative and no nulls are
            // added. For example, 2 children with minCount 5 get 3 trailing nulls.
            var nullsToAdd = minCount - queue.Count;
            for (var i = 0; i < nullsToAdd; i++)
                queue.Enqueue(null);
            return new JointPathTrace<T>(element, queue);
        }

        private class SimplePathTrace<T> : PathTrace<T> where T: class
        {
            private readonly string _component;

            public SimplePathTrace(string component, T element)
                : base(element)
            {
                _component = component;
            }

            public override string Component
            {
                get { return _component; }
            }

            public override bool IsJoint
            {
                get { return false; }
            }

            public override bool IsChildrenLeft
            {
                get { return false; }
            }

            /// <summary>
            /// A simple trace has no children, so callers must check IsJoint or IsChildrenLeft
            /// before calling this.
            /// </summary>
            public override T NextChild()
            {
                throw new System.NotSupportedException();
            }
        }

        private class JointPathTrace<T> : PathTrace<T> where T : class
        {
            private Queue<T> LeftChildren { get; set; }

            /// <summary>
            /// Starts at -1, so the first NextChild moves it to 0, the index of the child it
            /// returns.
            /// </summary>
            private int _currentChildIndex = -1;

            public JointPathTrace(T element, Queue<T> leftChildren)
                : base(element)
            {
                LeftChildren = leftChildren;
            }

            public override string Component
            {
                get { return (string) (DataPath) DataPath.CreateIndexedPath(_currentChildIndex); }
            }

            public override bool IsJoint
            {
                get { return true; }
            }

            public override bool IsChildrenLeft
            {
                get { return LeftChildren.Count > 0; }
            }

            public override T NextChild()
            {
                // Queue.Dequeue throws InvalidOperationException when the queue is empty, so check
                // IsChildrenLeft first. Because the dequeue comes before the increment, a failed
                // call leaves the index unchanged.
                var result = LeftChildren.Dequeue();
                _currentChildIndex++;
                return result;
            }
        }
    }
}
