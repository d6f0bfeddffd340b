// Stand-in for the BpNT application's data sets (see Application.cs): a data set is read from a
// tab-separated file whose first line holds the field names; dates are written yyyy-MM-dd HH:mm:ss.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace BpNT
{
    public class AutoDataSetInfos
    {
        private string folder;

        public AutoDataSetInfos(string folder)
        {
            this.folder = folder;
        }

        public AutoDataSetInfo this[string name]
        {
            get { return new AutoDataSetInfo(Path.Combine(folder, name + ".txt")); }
        }
    }

    public class AutoDataSetInfo
    {
        private string file;

        public AutoDataSetInfo(string file)
        {
            this.file = file;
        }

        public AutoDataSet CreateDataSet()
        {
            string[] lines = File.ReadAllLines(file).Where(line => line.Length > 0).ToArray();
            return new AutoDataSet(lines[0].Split('\t'), lines.Skip(1).Select(line => line.Split('\t')).ToList());
        }
    }

    public class AutoDataSet
    {
        private string[] names;
        private IList<string[]> rows;
        private int position;

        public AutoDataSet(string[] names, IList<string[]> rows)
        {
            this.names = names;
            this.rows = rows;
        }

        public void First()
        {
            position = 0;
        }

        public void Next()
        {
            position++;
        }

        public bool Eof
        {
            get { return position >= rows.Count; }
        }

        public int RecordCount
        {
            get { return rows.Count; }
        }

        /// <summary>
        /// The fields of the current record by name.
        /// </summary>
        public IDictionary<string, AutoField> Fields
        {
            get { return Enumerable.Range(0, names.Length).ToDictionary(i => names[i], i => new AutoField(rows[position][i])); }
        }
    }

    public class AutoField
    {
        private string text;

        public AutoField(string text)
        {
            this.text = text;
        }

        public object Value
        {
            get { return text; }
        }

        /// <summary>
        /// An empty date is read as DateTime.MinValue.
        /// </summary>
        public DateTime AsDateTime
        {
            get
            {
                if (text.Length == 0) return DateTime.MinValue;
                return DateTime.ParseExact(text, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }
    }
}
