using System.Collections.Generic;

namespace WinFrmTalk
{
    /// <summary>
    /// A node of a tree shown as a flat list: the node itself (unless it is the root), then, when
    /// expanded, the rows of each child in order.
    /// </summary>
    public class Nodex<T>
    {
        public List<Nodex<T>> childNode = new List<Nodex<T>>();

        /// <summary>The root is not shown as a row.</summary>
        public bool IsRoot { get; set; }

        public bool IsExpand { get; set; }

        /// <summary>Depth below the root (the root's children are at 1).</summary>
        public int NodeLevel { get; set; }

        public bool ExistChild => childNode.Count > 0;

        /// <summary>
        /// The number of rows this node shows.
        /// </summary>
        public int Count
        {
            get
            {
                int count = IsRoot ? 0 : 1;
                if (IsExpand)
                {
                    foreach (Nodex<T> child in childNode)
                    {
                        count += child.Count;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// The node shown at row index, or null past the last row.
        /// </summary>
        public Nodex<T> GetNode(int index)
        {
            if (!IsRoot)
            {
                if (index == 0)
                {
                    return this;
                }
                index--;
            }
            if (IsExpand)
            {
                foreach (Nodex<T> child in childNode)
                {
                    int count = child.Count;
                    if (index < count)
                    {
                        return child.GetNode(index);
                    }
                    index -= count;
                }
            }
            return null;
        }

        public void InsertNode(Nodex<T> node, int index)
        {
            childNode.Insert(index, node);
        }

        public void RemoveNode(Nodex<T> node)
        {
            childNode.Remove(node);
        }
    }
}
