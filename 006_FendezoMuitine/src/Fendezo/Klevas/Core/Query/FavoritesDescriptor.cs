using Fendezo.Framework.Core.Application;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// The records of one row class the user marked as favourites. They are kept in the user's
    /// folder, one key a line, in favorites\&lt;row class&gt;.txt.
    /// </summary>
    public class FavoritesDescriptor
    {
        public class FavoriteItem
        {
            public FavoriteItem(string id)
            {
                Id = id;
            }

            public string Id { get; }
        }

        private FavoritesDescriptor(string fileName)
        {
            FileName = fileName;
            if (fileName != null && File.Exists(fileName))
                List.AddRange(File.ReadAllLines(fileName).Where(line => !string.IsNullOrWhiteSpace(line)).Select(line => new FavoriteItem(line.Trim())));
        }

        public string FileName { get; }

        public List<FavoriteItem> List { get; } = new List<FavoriteItem>();

        public static FavoritesDescriptor Get(Type type)
        {
            var directory = FendezoApplication.EnvironmentCore?.UserDirectory;
            if (string.IsNullOrEmpty(directory) || type == null)
                return new FavoritesDescriptor(null);
            return new FavoritesDescriptor(Path.Combine(directory, "favorites", type.FullName + ".txt"));
        }

        /// <summary>
        /// Marks (isFavorite) or unmarks the record with the key, and saves the list.
        /// </summary>
        public void Set(string id, bool isFavorite)
        {
            id = id?.Trim();
            if (string.IsNullOrEmpty(id)) return;
            List.RemoveAll(item => item.Id == id);
            if (isFavorite)
                List.Add(new FavoriteItem(id));

            if (FileName == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            File.WriteAllLines(FileName, List.Select(item => item.Id));
        }
    }
}
