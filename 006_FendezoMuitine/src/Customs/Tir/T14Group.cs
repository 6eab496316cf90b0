/*
 * Pairs a nullable date item, T14D, with a string item, T14V; the date can stay empty because its
 * type allows null.
 */
using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Customs.Tir
{
    public class T14Group : DocumentGroup
    {
        public T14Group() : this(null)
        {
        }

        public T14Group(IDocument parent) : base(parent)
        {
            T14D = new DocumentItem<DateTime?>(this, nameof(T14D));
            T14V = new DocumentItem<string>(this, nameof(T14V));
        }

        public DocumentItem<DateTime?> T14D { get; }

        public DocumentItem<string> T14V { get; }
    }
}
