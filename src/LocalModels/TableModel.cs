using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace LocalModels
{
    /// <summary>
    /// One config table: the rows of Resources/LocalModels/&lt;bean name&gt;.txt (tab-separated, first line
    /// the field names), one bean per row with its fields filled by name. An empty cell keeps the
    /// field's default ("" for text).
    /// </summary>
    public class TableModel<T> where T : new()
    {
        private List<T> m_elements = new List<T>();
        private Dictionary<int, T> m_elementsById = new Dictionary<int, T>();

        public TableModel()
        {
            Type type = typeof(T);
            string[] lines = ZLoadManager.Load<TextAsset>("LocalModels/" + type.Name).text.Replace("\r", "").Split('\n');
            string[] names = lines[0].Split('\t');
            FieldInfo[] fields = new FieldInfo[names.Length];
            for (int f = 0; f < names.Length; f++)
            {
                fields[f] = type.GetField(names[f]);
                if (fields[f] == null)
                {
                    throw new MissingFieldException(type.Name, names[f]);
                }
            }
            FieldInfo idField = type.GetField("ID");
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Length == 0)
                {
                    continue;
                }
                string[] cells = lines[i].Split('\t');
                T element = new T();
                for (int f = 0; f < fields.Length; f++)
                {
                    string cell = f < cells.Length ? cells[f] : "";
                    if (fields[f].FieldType == typeof(string))
                    {
                        fields[f].SetValue(element, cell);
                    }
                    else if (cell.Length > 0)
                    {
                        fields[f].SetValue(element, Convert.ChangeType(cell, fields[f].FieldType, CultureInfo.InvariantCulture));
                    }
                }
                m_elements.Add(element);
                if (idField != null)
                {
                    m_elementsById[(int)idField.GetValue(element)] = element;
                }
            }
        }

        /// <summary>
        /// Every row, in file order.
        /// </summary>
        public List<T> GetAllElements()
        {
            return m_elements;
        }

        /// <summary>
        /// The row whose ID is id, or null when there is none.
        /// </summary>
        public T GetElementById(int id)
        {
            T element;
            m_elementsById.TryGetValue(id, out element);
            return element;
        }
    }
}
