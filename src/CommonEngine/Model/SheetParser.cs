using System;
using System.Collections.Generic;
using System.IO;

namespace CommonEngine.Model
{
    public class SheetParser
    {
        public static Dictionary<string, string> SheetToDictionary(string sheetText, string columnName, SheetExtension ext = SheetExtension.TSV)
        {
            Dictionary<string, string> translations = new Dictionary<string, string>();
            StringReader reader = new StringReader(sheetText);
            char splitToken = GetSplitToken(ext);

            string line = reader.ReadLine();

            if(!line.Contains(columnName))
            {
                throw new Exception("SheetParser.SheetToDictionary() : First line does not contains columnName (" + columnName + ")");
            }

            int columnIndex = GetColumnIndex(line, columnName, splitToken);
            
            while((line = reader.ReadLine()) != null)
            {
                string[] words = line.Split(splitToken);

                if(columnIndex >= words.Length || string.IsNullOrEmpty(words[0]) || string.IsNullOrEmpty(words[columnIndex]))
                {
                    continue;
                }

                translations.Add(words[0], words[columnIndex]);
            }

            return translations;
        }

        public static bool ColumnExists(string sheetText, string columnName)
        {
            StringReader reader = new StringReader(sheetText);
            string firstLine = reader.ReadLine();

            return firstLine.Contains(columnName);
        }

        private static int GetColumnIndex(string line, string columnName, char splitToken)
        {
            string[] words = line.Split(splitToken);

            for(int i = 0; i < words.Length; i++)
            {
                if(words[i].Equals(columnName))
                {
                    return i;
                }                
            }

            throw new Exception("SheetParser.GetColumnIndex() : Line does not contains columnName. ColumnName = " + columnName + ", Line = " + line);
        }

        private static char GetSplitToken(SheetExtension ext)
        {
            switch(ext)
            {
                case SheetExtension.CSV:
                    return ',';
                case SheetExtension.TSV:
                    return '\t';
                default:
                    return ',';
            }
        }        
    }
}
