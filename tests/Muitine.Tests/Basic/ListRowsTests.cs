using System;
using System.Linq;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Xunit;

namespace Muitine.Tests.Basic
{
    /// <summary>
    /// The rows of the Info and Pn lists have a key and the columns their lists and editors name.
    /// </summary>
    public class ListRowsTests
    {
        public static TheoryData<Type, string> Rows => new TheoryData<Type, string>
        {
            { typeof(global::Fendezo.Muitine.Basic.Classification.apskritys.apskrit), "kodas" },
            { typeof(global::Fendezo.Muitine.Basic.Classification.Salys.salys), "kodas" },
            { typeof(global::Fendezo.Muitine.Basic.Classification.MuitinesIstaigos.postai), "kodas" },
            { typeof(global::Fendezo.Muitine.Basic.Classification.MuitinesSandeliai.sandel), "kodas" },
            { typeof(global::Fendezo.Muitine.Basic.Classification.ValiutuKursai.valiuta), "kodas" },
            { typeof(global::Fendezo.Muitine.Basic.UserDB.Organizacijos.orgalie), "kodas" },
            { typeof(global::Fendezo.Muitine.Basic.UserDB.Organizacijos.orgaprk), "kodas" },
            { typeof(global::Fendezo.Muitine.Basic.Classification.Dokumentai.doknumer), "kodas" },
            { typeof(global::Fendezo.Muitine.Basic.Kpn.pkodai8), "ident2" },
        };

        [Theory]
        [MemberData(nameof(Rows))]
        public void ListKeyIsTheRowsCode(Type rowType, string key)
        {
            var builder = new QueryViewBuilder(null, (OrmEntityRowCore)Activator.CreateInstance(rowType));

            var keyField = (KeyObject)builder.GetKeyField();

            Assert.NotNull(keyField);
            Assert.StartsWith(key.ToUpperInvariant(), keyField.Key);
            Assert.Contains(builder.GetDefaultColumns(), item => item.Name == key);
        }

        [Fact]
        public void ValiutuKursaiListHasTheColumnsItsQueryNames()
        {
            var table = new Table(typeof(global::Fendezo.Muitine.Basic.Classification.ValiutuKursai.valiuta));

            foreach (var name in new[] { "kodas", "pavad", "kursaseur", "data", "red_usr" })
                Assert.NotNull(table.GetField(name));
        }
    }
}
