/*
 * Builds one SMGS goods entry as a document group that owns seven sub-groups. Each sub-group is
 * created in the constructor with this good as its parent and is exposed through a get-only
 * property.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class SmgsGood : DocumentGroup
    {
        public SmgsGood() : this(null)
        {
        }

        public SmgsGood(IDocument parent) : base(parent)
        {
            // Every good builds its own fresh set of groups, so no two goods share a group
            // instance.
            SXX = new SXXGroup(this);
            S09 = new S09Group(this);
            S10 = new S10Group(this);
            S11 = new S11Group(this);
            S12 = new S12Group(this);
            S13 = new S13Group(this);
            S32 = new S32Group(this);
        }

        public SXXGroup SXX { get; }

        public S09Group S09 { get; }

        public S10Group S10 { get; }

        public S11Group S11 { get; }

        public S12Group S12 { get; }

        public S13Group S13 { get; }

        public S32Group S32 { get; }
    }
}
