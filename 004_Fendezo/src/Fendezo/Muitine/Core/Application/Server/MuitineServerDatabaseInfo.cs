/*
 * Database state reported by the server, plus a display text built from it.
 */
using System;
using System.Collections.Generic;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class MuitineServerDatabaseInfo
    {
        public bool IsInitialized { get; set; }
        public bool IsConfigured { get; set; }
        public string ConnectionString { get; set; }
        public List<string> HttpAddress { get; set; }
        public bool IsStarted { get; set; }
        public int Port { get; set; }
        public string Host { get; set; }
        public string Schema { get; set; }

        public string ConnectionDescriptor
        {
            get
            {
                // The checks run in order: not configured first, then not started. Only when both
                // pass is the address text built.
                if (IsConfigured == false)
                    return "Nesukonfigūruota";
                if (IsStarted == false)
                    return "Nepaleista";

                // For example, Host "db", Port 3306 and Schema "main" give "db:3306@main".
                return $"{Host}:{Port}@{Schema}";
            }
        }

        public string Version { get; set; }
    }
}
