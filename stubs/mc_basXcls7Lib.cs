// Stand-in for the engine's mc_basXcls7Lib COM interop library (geodatabase and feature
// classes), which can't be had here: a geodatabase held in memory for the process.
// URLs: "gdb://Name" for a database, "gdb://Name/sfcls/Class" for one of its feature classes.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using mc_basObj7Lib;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Utilities;

namespace mc_basXcls7Lib
{
    public interface IGDataBase
    {
        int OpenByURL(string url);
        IBasCls get_XClass(meXClsType type);
        void Close();
    }

    public interface IBasCls { }

    public interface IVectorCls : IBasCls
    {
        int Create(string name, meGeomConstrainType type, meExtFieldsType ext, int dsID, mcFields fields);
        int GetFields(ref mcFields fields);
    }

    public class mcGDataBase : IGDataBase
    {
        internal static readonly ConcurrentDictionary<string, Dictionary<string, ClsData>> Bases =
            new ConcurrentDictionary<string, Dictionary<string, ClsData>>();
        private string m_Url;

        /// <summary>Opens the database, making it when it is new; 0 for an ill-formed URL.</summary>
        public int OpenByURL(string url)
        {
            if (url == null || !url.StartsWith("gdb://") || url.Length == 6 || url.IndexOf('/', 6) >= 0)
                return 0;
            Bases.GetOrAdd(url, new Dictionary<string, ClsData>());
            m_Url = url;
            return 1;
        }

        /// <summary>A new vector class of this database, not yet created; null before OpenByURL.</summary>
        public IBasCls get_XClass(meXClsType type)
        {
            return m_Url == null ? null : new mcSFeatureCls { m_DbUrl = m_Url };
        }

        /// <summary>Releases this handle; the database and its classes stay for the process.</summary>
        public void Close()
        {
            m_Url = null;
        }
    }

    public class mcGDataBaseClass : mcGDataBase { }

    internal class ClsData
    {
        public meGeomConstrainType Type;
        public mcFields Fields = new mcFields();
        public SortedDictionary<int, object[]> Values = new SortedDictionary<int, object[]>();
        public SortedDictionary<int, Geometry> Geoms = new SortedDictionary<int, Geometry>();
        public int NextID = 1;
    }

    /// <summary>A simple feature class: features with a geometry and attribute values.</summary>
    public class mcSFeatureCls : IVectorCls
    {
        internal string m_DbUrl;
        internal ClsData m_Data;

        public meGeomConstrainType type { get { return m_Data == null ? 0 : m_Data.Type; } }
        public string url { get; private set; }

        public int Create(string name, meGeomConstrainType type, meExtFieldsType ext, int dsID, mcFields fields)
        {
            Dictionary<string, ClsData> classes;
            if (m_DbUrl == null || string.IsNullOrEmpty(name) || !mcGDataBase.Bases.TryGetValue(m_DbUrl, out classes)
                || classes.ContainsKey(name))
                return 0;
            m_Data = new ClsData { Type = type };
            if (fields != null) m_Data.Fields.AddRange(fields);
            classes[name] = m_Data;
            url = m_DbUrl + "/sfcls/" + name;
            return 1;
        }

        /// <summary>Opens a class that was created; the mode is kept only.</summary>
        public int Open(string url, int mode)
        {
            int cut = url == null ? -1 : url.IndexOf("/sfcls/");
            Dictionary<string, ClsData> classes;
            ClsData data;
            if (cut < 0 || !mcGDataBase.Bases.TryGetValue(url.Substring(0, cut), out classes)
                || !classes.TryGetValue(url.Substring(cut + 7), out data))
                return 0;
            m_DbUrl = url.Substring(0, cut);
            m_Data = data;
            this.url = url;
            return 1;
        }

        public void Close()
        {
            m_Data = null;
        }

        public int GetFields(ref mcFields fields)
        {
            fields = new mcFields();
            fields.AddRange(m_Data.Fields);
            return 1;
        }

        /// <summary>Caller's: appends a feature with its values in field order; returns its ID.</summary>
        public int Append(Geometry geometry, params object[] values)
        {
            object[] row = new object[m_Data.Fields.Count];
            System.Array.Copy(values, row, System.Math.Min(values.Length, row.Length));
            int id = m_Data.NextID++;
            m_Data.Geoms[id] = geometry;
            m_Data.Values[id] = row;
            return id;
        }

        /// <summary>Caller's: the IDs of the features, in order.</summary>
        public mcObjectIDs GetIDs()
        {
            mcObjectIDs ids = new mcObjectIDs();
            ids.AddRange(m_Data.Geoms.Keys);
            return ids;
        }

        /// <summary>Caller's: a feature's geometry, or null when there is none with this ID.</summary>
        public Geometry GetGeometry(int id)
        {
            Geometry geom;
            return m_Data.Geoms.TryGetValue(id, out geom) ? geom : null;
        }

        /// <summary>Caller's: a feature's value of the named field.</summary>
        public object GetValue(int id, string field)
        {
            return m_Data.Values[id][m_Data.Fields.IndexOf(field)];
        }

        /// <summary>The listed IDs, or every feature's when the list is null or empty.</summary>
        internal List<int> Ids(mcObjectIDs ids)
        {
            return (ids == null || ids.Count == 0 ? m_Data.Geoms.Keys : (IEnumerable<int>)ids)
                .Where(m_Data.Geoms.ContainsKey).ToList();
        }

        /// <summary>
        /// Appends the parts of geom that have this class's dimension, with the values of src's
        /// feature srcID in the fields of the same name; returns the new ID, or 0 when no part fits.
        /// </summary>
        internal int Put(Geometry geom, mcSFeatureCls src, int srcID)
        {
            IEnumerable<Geometry> parts = type == meGeomConstrainType.emGeomReg ? PolygonExtracter.GetPolygons(geom)
                : type == meGeomConstrainType.emGeomLine ? LineStringExtracter.GetLines(geom)
                : PointExtracter.GetPoints(geom);
            Geometry[] fit = parts.Where(p => !p.IsEmpty).ToArray();
            if (fit.Length == 0) return 0;
            object[] values = m_Data.Fields.Select(f => src == null || src.m_Data.Fields.IndexOf(f) < 0 ? null
                : src.m_Data.Values[srcID][src.m_Data.Fields.IndexOf(f)]).ToArray();
            return Append(fit.Length == 1 ? fit[0] : geom.Factory.BuildGeometry(fit), values);
        }

        internal void Delete(int id)
        {
            m_Data.Geoms.Remove(id);
            m_Data.Values.Remove(id);
        }
    }

    public class mcSFeatureClsClass : mcSFeatureCls { }
}
