/*
 * Keeps, for each FileType, a list of lowercase element names, and answers which file types allow
 * a name and which file type a set of names points to. Add creates a file type's list on first use
 * and lowercases names as it stores them, and every lookup lowercases the query, so matching
 * ignores case for names stored through Add. GetFileType scans the file types in dictionary order
 * and returns one whose list holds every given name.
 */
using System;
using System.Collections.Generic;

namespace Syvezo.Xml
{
	public class ValidElementsCollection
	{
        private Dictionary<FileType, List<String>> fileTypeStrings;

        public ValidElementsCollection()
        {
            this.fileTypeStrings = new Dictionary<FileType, List<string>>();
        }

        public List<String> this[FileType fileType]
        {
            // Reading a file type that was never added throws KeyNotFoundException; a list
            // assigned here is stored as given, not lowercased.
            get { return this.fileTypeStrings[fileType]; }
            set { this.fileTypeStrings[fileType] = value; }
        }

        /// <summary>
        /// The getter returns every file type whose list contains the lowercased name, or an empty
        /// list; the setter adds the name to each listed file type and throws if one of them has no
        /// list yet.
        /// </summary>
        public List<FileType> this[System.String elementName]
        {
            get
            {
                List<FileType> fileTypes = new List<FileType>();

                foreach (KeyValuePair<FileType, List<string>> kvp in this.fileTypeStrings)
                {
                    List<string> itemCollection = kvp.Value;

                    if (itemCollection.Contains(elementName.ToLower()))
                    {
                        if (!fileTypes.Contains(kvp.Key))
                        {
                            fileTypes.Add(kvp.Key);
                        }
                    }
                }

                return fileTypes;
            }
            set
            {
                List<FileType> fileTypes = value;

                foreach (FileType ft in fileTypes)
                {
                    List<string> itemCollection = fileTypeStrings[ft];

                    if (!itemCollection.Contains(elementName.ToLower()))
                    {
                        itemCollection.Add(elementName.ToLower());
                    }
                }
            }
        }

        public void Add(FileType fileType, System.String elementName)
        {
            List<System.String> itemCollection;

            // A missing key is detected by catching KeyNotFoundException, and the new list is
            // registered before the name is added.
            try
            {
                itemCollection = fileTypeStrings[fileType];
            }
            catch (KeyNotFoundException)
            {
                itemCollection = new List<string>();
                fileTypeStrings.Add(fileType, itemCollection);
            }

            if (!itemCollection.Contains(elementName.ToLower()))
            {
                itemCollection.Add(elementName.ToLower());
            }
        }

        public void Add(FileType fileType, List<string> items)
        {
            foreach (String itemName in items)
            {
                // The single-name Add lowercases again, which gives the same result.
                Add(fileType, itemName.ToLower());
            }
        }

        public void Clear()
        {
            fileTypeStrings.Clear();
        }

        public Boolean Contains(System.String item)
        {
            List<string> list;

            foreach (KeyValuePair<FileType, List<string>> kvp in this.fileTypeStrings)
            {
                list = kvp.Value;

                if (list.Contains(item.ToLower()))
                {
                    return true;
                }
            }

            return false;
        }

        public Boolean FileTypeContains(FileType fileType, System.String item)
        {
            // Throws KeyNotFoundException when the file type has no list.
            List<string> items = fileTypeStrings[fileType];

            if (items.Contains(item.ToLower()))
            {
                return true;
            }

            return false;
        }

        public FileType GetFileType(List<System.String> elementNames)
        {
            // Stays Unknown when no list holds every name, including when the collection is empty.
            FileType fileTypeFound = FileType.Unknown;
            bool itemMissing;

            // Example: with names ["Window", "Sheet"], a file type whose list holds both "window"
            // and "sheet" matches, while one lacking "sheet" is skipped; an empty names list
            // matches the first file type enumerated.
            foreach (KeyValuePair<FileType, List<string>> kvp in this.fileTypeStrings)
            {
                List<string> items = kvp.Value;
                itemMissing = false;

                // Loop through each string parameter checking if it exists in the current 
                // string collection, if it doesn't we break out of the loop and move onto
                // the next implementation
                foreach (String itemName in elementNames)
                {
                    if (!items.Contains(itemName.ToLower()))
                    {
                        itemMissing = true;
                        break;
                    }
                }

                // If no items were missing, we can break out of the loop as we have our 
                // match. This means that the first matching member will be the file type
                // returned. Therefore always put possibly 
                // clashing string collections in the correct order.
                if (!itemMissing)
                {
                    fileTypeFound = kvp.Key;
                    break;
                }
            }

            return fileTypeFound;
        }

        public int Count
        {
            // Counts file types, not element names.
            get { return this.fileTypeStrings.Count; }
        }

        public Boolean Remove(FileType fileType)
        {
            return fileTypeStrings.Remove(fileType);
        }

        public Boolean Remove(FileType fileType, System.String item)
        {
            // Throws KeyNotFoundException if the file type has no list; otherwise returns whether
            // the lowercased name was present and removed.
            List<string> itemCollection = fileTypeStrings[fileType];
            return itemCollection.Remove(item.ToLower());
        }
    }
}
