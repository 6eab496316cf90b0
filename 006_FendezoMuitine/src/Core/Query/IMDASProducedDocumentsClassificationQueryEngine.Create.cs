/*
 * Constructor that fills the query dictionary with one entry per IMDASD44Destination value except
 * Invalid. The values are visited in Enum.GetValues order, that is by their underlying numbers. A
 * single QueryCreationArgs carrying the declaration and the environment is passed by ref to
 * AddForDestination, so any change it makes to args carries over to the next destination.
 */
using System;
using System.Collections.Generic;
using Fendezo.Framework.Core.Application;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Core.Query
{
    public partial class IMDASProducedDocumentsClassificationQueryEngine
    {
        /// <summary>
        /// One query for each destination that has a list for the declaration.
        /// </summary>
        public IMDASProducedDocumentsClassificationQueryEngine(ApplicationEnvironmentCore environment, BDDocument bd) : base(environment)
        {
            queries = new Dictionary<IMDASD44Destination, QueryEngine>();
            var args = new QueryCreationArgs { bd = bd, environment = environment };
            foreach (IMDASD44Destination destination in Enum.GetValues(typeof(IMDASD44Destination)))
            {
                if (destination == IMDASD44Destination.Invalid) continue;
                AddForDestination(destination, ref args);
            }
        }
    }
}
