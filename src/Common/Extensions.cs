/*
 * Small extension helpers shared by the forms and the data code: string tests and parsing, MD5
 * hashing, font-to-text conversion, XML load and save of whole objects, and binding ComboBoxes to
 * MyBase items by Name and Id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Common
{
    public static class Extensions
    {
        public static bool IsNull(this string s) => string.IsNullOrEmpty(s);

        public static bool HasValue(this string s) => !string.IsNullOrEmpty(s);

        public static decimal ToDecimal(this string s, decimal defaultValue) => decimal.TryParse(s, out var d) ? d : defaultValue;

        /// <summary>
        /// Splits on commas and matches exactly, with no trimming, so "a,b" contains "b" but "a, b"
        /// does not.
        /// </summary>
        public static bool IsInList(this string s, string list) => list.Split(',').Contains(s);

        /// <summary>
        /// Null is hashed as an empty string; the result is 32 lowercase hex characters.
        /// </summary>
        public static string To32MD5(this string s)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(s ?? "")).Select(b => b.ToString("x2")));
        }

        public static string ToXmlString(this Font font) => new FontConverter().ConvertToInvariantString(font);

        public static Font ToFont(this string s) => (Font)new FontConverter().ConvertFromInvariantString(s);

        /// <summary>
        /// A missing file yields a new default T rather than an error.
        /// </summary>
        public static T LoadXml<T>(this string file) where T : new()
        {
            if (!File.Exists(file))
                return new T();
            using (var fs = File.OpenRead(file))
                return (T)new XmlSerializer(typeof(T)).Deserialize(fs);
        }

        public static void SaveXml<T>(this string file, T value)
        {
            // Creates the parent folder first, so saving into a new folder works; an existing file
            // is overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var fs = File.Create(file))
                new XmlSerializer(typeof(T)).Serialize(fs, value);
        }

        public static void Fill<T>(this ComboBox cmb, List<T> list)
        {
            // Clearing DataSource first lets the new DisplayMember and ValueMember take effect
            // when the list is bound again.
            cmb.DataSource = null;
            cmb.DisplayMember = "Name";
            cmb.ValueMember = "Id";
            cmb.DataSource = list;
        }

        public static void Insert<T>(this ComboBox cmb, int index, T item)
        {
            // The box must already be bound to a List<T>; the extended copy is re-bound so the box
            // shows the new item.
            var list = new List<T>((List<T>)cmb.DataSource);
            list.Insert(index, item);
            cmb.Fill(list);
        }

        /// <summary>
        /// An unbound box returns its text; a bound box returns the selected Id.
        /// </summary>
        public static string Txt(this ComboBox cmb) => cmb.DataSource == null ? cmb.Text : cmb.SelectedValue as string;

        public static void Txt(this ComboBox cmb, string value)
        {
            // Bound items must be MyBase. An Id that is not found gives index -1, which Math.Max
            // turns into the first item.
            if (cmb.DataSource == null)
                cmb.Text = value;
            else
                cmb.SelectedIndex = Math.Max(0, ((System.Collections.IList)cmb.DataSource).Cast<Entity.MyBase>().ToList().FindIndex(x => x.Id == value));
        }

        public static void SuspendDrawing(this Control c) => c.SuspendLayout();

        public static void ResumeDrawing(this Control c) => c.ResumeLayout();

        public static void DisposeAllChildControlAs<T>(this Control c) where T : Control
        {
            // Takes a snapshot with ToList because disposing a child removes it from the
            // collection being enumerated.
            foreach (var child in c.Controls.OfType<T>().ToList())
                child.Dispose();
        }
    }
}
