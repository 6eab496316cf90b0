/*
 * Holds four text items and one date item of a header group, each named after its property. The
 * two constructors create the same five items. The parameterless one calls the base without a
 * parent instead of chaining, so a change to the item list has to be made in both.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using System;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D54Group : BdDocumentGroup
    {
        public D54Group()
        {
            D54A = new DocumentItem<string>(this, nameof(D54A));
            D54AT = new DocumentItem<string>(this, nameof(D54AT));
            D54P = new DocumentItem<string>(this, nameof(D54P));
            D54V = new DocumentItem<string>(this, nameof(D54V));
            D54D = new DocumentItem<DateTime>(this, nameof(D54D));
        }

        public D54Group(IDocument parent) : base(parent)
        {
            D54A = new DocumentItem<string>(this, nameof(D54A));
            D54AT = new DocumentItem<string>(this, nameof(D54AT));
            D54P = new DocumentItem<string>(this, nameof(D54P));
            D54V = new DocumentItem<string>(this, nameof(D54V));
            D54D = new DocumentItem<DateTime>(this, nameof(D54D));
        }

        public DocumentItem<string> D54A { get; }

        public DocumentItem<string> D54AT { get; }

        public DocumentItem<string> D54P { get; }

        public DocumentItem<string> D54V { get; }

        public DocumentItem<DateTime> D54D { get; }
    }
}
