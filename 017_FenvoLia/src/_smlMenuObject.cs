/*
 * Converts a WinForms TreeNode hierarchy into a plain tree of menu entries and back, by recursion
 * that copies name, text, image key and tag at each level. It can also flatten an entry's subtree
 * into one array. Tags are kept only as their string form, so after a round trip any tag object
 * becomes a string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FenvoLia
{
    public class _smlMenuObject
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string ImageKey { get; set; }
        public string Tag { get; set; }
        /// <summary>
        /// A null list marks a leaf; an empty list is handled the same way by the shown methods.
        /// </summary>
        public List<_smlMenuObject> Children { get; set; }

        /// <summary>
        /// Returns this entry followed by all descendants in depth-first pre-order, e.g. A with
        /// children B(C) and D gives A, B, C, D. The tree itself is left as it is.
        /// </summary>
        public _smlMenuObject[] ListAllChild()
        {
            List<_smlMenuObject> _tempReturn = new List<_smlMenuObject>();
            _tempReturn.Add(this);
            if (Children != null)
            {
                foreach (_smlMenuObject m in Children)
                {
                    _tempReturn.AddRange(m.ListAllChild());                    
                }
            }
            return _tempReturn.ToArray();
        }

        public static _smlMenuObject TreeNode2Menu(TreeNode node)
        {
            _smlMenuObject tempReturn = new _smlMenuObject();
            tempReturn.Name = node.Name;
            tempReturn.Text = node.Text;
            tempReturn.ImageKey = node.ImageKey;
            // A null tag stays null instead of becoming an empty string.
            tempReturn.Tag = node.Tag != null ? node.Tag.ToString() : null;
            if (node.Nodes.Count > 0)
            {
                // The list is created only when subnodes exist, so converted leaves keep Children
                // null.
                tempReturn.Children = new List<_smlMenuObject>();
                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    tempReturn.Children.Add(TreeNode2Menu(node.Nodes[i]));
                }
            }
            return tempReturn;
        }

        public static TreeNode Menu2TreeNode(_smlMenuObject node)
        {
            TreeNode tempReturn = new TreeNode();
            tempReturn.Name = node.Name;
            tempReturn.Text = node.Text;
            tempReturn.ImageKey = node.ImageKey;
            tempReturn.Tag = node.Tag != null ? node.Tag.ToString() : null;
            // Both a null and an empty Children list give a node with no subnodes.
            if (node.Children != null && node.Children.Count > 0)
            {
                for (int i = 0; i < node.Children.Count; i++)
                {
                    tempReturn.Nodes.Add(Menu2TreeNode(node.Children[i]));
                }
            }
            return tempReturn;
        }
    }
}
