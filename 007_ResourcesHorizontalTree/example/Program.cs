using System;
using System.Drawing;
using System.Windows.Forms;
using Resources.HorizontalTree;
using Resources.HorizontalTree.Nodes;

namespace HorizontalTreeExample {
    /// <summary>
    /// One window with a HorizontalTree of a few nodes. Clicking a node's text, or choosing a child
    /// from its arrow, raises NodeActivated, which the title and the label show.
    /// </summary>
    static class Program {
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();

            Form form = new Form();
            form.Text = "HorizontalTree example";
            form.Size = new Size(500, 200);

            Label label = new Label();
            label.Location = new Point(10, 60);
            label.AutoSize = true;
            label.Text = "No node activated yet";
            form.Controls.Add(label);

            HorizontalTreeControl tree = new HorizontalTreeControl();
            tree.Location = new Point(10, 10);
            tree.Width = 460;
            form.Controls.Add(tree);
            // Under Mono a drop-down list whose handle is made before its form's stays unseen, so the
            // selector form gets its handle first.
            IntPtr selectorFormHandle = tree.SelectorForm.Handle;

            Node root = new Node();
            root.DisplayText = "Muitine";
            Node declarations = root.AddNode("Deklaracijos", null, null);
            declarations.AddNode("BD", null, null);
            declarations.AddNode("BDK", null, null);
            declarations.AddSeperator();
            declarations.AddNode("VD", null, null);
            Node documents = root.AddNode("Dokumentai", null, null);
            documents.AddNode("CMR", null, null);
            documents.AddNode("TIR", null, null);
            tree.RootNode = root;
            tree.AddNodeControl(declarations);

            int activations = 0;
            tree.NodeActivated += delegate(Node node) {
                activations++;
                label.Text = "NodeActivated: " + node.DisplayText + " (" + activations + ")";
                form.Text = "Activated: " + node.DisplayText;
            };

            Application.Run(form);
        }
    }
}
