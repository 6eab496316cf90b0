using System;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification
{
    public class ClassificationOrmEntityRow : OrmEntityRow
    {
        /// <summary>
        /// The text a picker shows for the row: its identity (the code).
        /// </summary>
        public virtual string ToTitle()
        {
            return Convert.ToString(Identity);
        }
    }
}
