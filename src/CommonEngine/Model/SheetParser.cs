/*
 * Parses a spreadsheet exported as TSV or CSV text into a key-to-value dictionary. The first line
 * is a header used to find the chosen column's index; each later row then maps its first cell to
 * its cell in that column. CSV lines go through a quote-aware splitter, while TSV lines are split
 * on tabs directly. ColumnExists checks only the header, so callers can choose a column before
 * parsing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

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

            // This substring test can pass even when no header cell equals the name exactly; in
            // that case GetColumnIndex throws instead.
            if(!line.Contains(columnName))
            {
                throw new Exception("SheetParser.SheetToDictionary() : First line does not contains columnName (" + columnName + ")");
            }

            int columnIndex = GetColumnIndex(line, columnName, splitToken);
            
            while((line = reader.ReadLine()) != null)
            {
                string[] words = SplitLine(line, splitToken);

                // Rows with too few cells, an empty key or an empty value are skipped. For
                // example, with header "key,English,German" and column German at index 2, the row
                // "title,Play" is skipped because it has only two cells.
                if(columnIndex >= words.Length || string.IsNullOrEmpty(words[0]) || string.IsNullOrEmpty(words[columnIndex]))
                {
                    continue;
                }

                // Add throws on a repeated key, so every key in the first column must be unique.
                translations.Add(words[0], words[columnIndex]);
            }

            return translations;
        }

        public static bool ColumnExists(string sheetText, string columnName, SheetExtension ext = SheetExtension.TSV)
        {
            StringReader reader = new StringReader(sheetText);
            string firstLine = reader.ReadLine();

            // This check needs an exact match on a header cell, unlike the substring test in
            // SheetToDictionary.
            return Array.IndexOf(SplitLine(firstLine, GetSplitToken(ext)), columnName) >= 0;
        }

        private static int GetColumnIndex(string line, string columnName, char splitToken)
        {
            string[] words = SplitLine(line, splitToken);

            for(int i = 0; i < words.Length; i++)
            {
                if(words[i].Equals(columnName))
                {
                    return i;
                }                
            }

            throw new Exception("SheetParser.GetColumnIndex() : Line does not contains columnName. ColumnName = " + columnName + ", Line = " + line);
        }

        // CSV fields may be quoted to hold the split token; a doubled quote stands for a quote.
        private static string[] SplitLine(string line, char splitToken)
        {
            if(splitToken != ',')
            {
                return line.Split(splitToken);
            }

            List<string> words = new List<string>();
            StringBuilder word = new StringBuilder();
            bool quoted = false;

            for(int i = 0; i < line.Length; i++)
            {
                // Inside quotes, a doubled quote appends one quote and skips the second. For
                // example, "say ""hi""",x splits into say "hi" and x.
                if(line[i] == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
                {
                    word.Append(line[++i]);
                }
                else if(line[i] == '"')
                {
                    quoted = !quoted;
                }
                else if(line[i] == splitToken && !quoted)
                {
                    words.Add(word.ToString());
                    word.Clear();
                }
                else
                {
                    word.Append(line[i]);
                }
            }

            // The last field has no trailing separator, so it is added after the loop; an empty
            // line therefore yields one empty field.
            words.Add(word.ToString());

            return words.ToArray();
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
                    // Any other extension falls back to a comma separator.
                    return ',';
            }
        }        
    }
}
