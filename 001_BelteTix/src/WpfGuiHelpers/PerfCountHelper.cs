/*
 * Times named code sections with Stopwatch ticks through one shared instance obtained from
 * instance(). Callers pair Start or StartDistributed with Stop or StopDistributed on the same
 * name, and Duration then converts the stored ticks into the section's unit, milliseconds by
 * default. A plain section measures only its latest start-to-stop span, while a distributed one
 * adds up every span it is stopped after. All access to the section map locks that map, and the
 * start and stop calls do nothing unless the TimeInitExcMsgBox configuration flag is on.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WpfGuiHelpers
{
    /// <summary>
    /// Measures the duration of named sections.
    /// </summary>
    public partial class PerfCountHelper
    {
        // Non modified member
        double m_frequency;

        /// <summary>
        /// Created lazily by instance(); every caller shares the same sections.
        /// </summary>
        static PerfCountHelper             m_pTheInstance;
        /// <summary>
        /// Maps each section name to its section and also serves as the lock object for all map
        /// access.
        /// </summary>
        Dictionary<string, PerfCountSection> m_SectionsMap;

        PerfCountHelper()
        {
            m_SectionsMap = new Dictionary<string, PerfCountSection>();
            // Ticks per second of the Stopwatch counter; each section divides its tick differences
            // by this value.
            m_frequency = System.Diagnostics.Stopwatch.Frequency;
        }

        public static PerfCountHelper instance()
        {
            // Created on the first call and reused afterwards.
            if (m_pTheInstance == null)
            {
                m_pTheInstance = new PerfCountHelper();
            }

            return m_pTheInstance;
        }

        public double Frequency { get { return m_frequency; } }

        /// <summary>
        /// Starts the section.
        /// If the section already exists it is overwritten.
        /// </summary>
        public void Start(string sectionName)
        {
            // With the flag off no section is created, so a later Stop returns null and Duration
            // returns 0.
            if (DormerioConfigResources.Instance.TimeInitExcMsgBox)
            {
                lock (m_SectionsMap)
                {
                    // A fresh section replaces the old one, which also discards any total the old
                    // one had accumulated.
                    if (m_SectionsMap.ContainsKey(sectionName))
                    {
                        // overwrite
                        m_SectionsMap.Remove(sectionName);
                    }

                    PerfCountSection newSection = new PerfCountSection(sectionName);
                    m_SectionsMap.Add(sectionName, newSection);

                    // A plain section reports only its last start-to-stop span.
                    newSection.IsAccumulatedTime = false;

                    newSection.Start();
                }
            }
        }

        /// <summary>
        /// Starts the distributed section.
        /// If the section already exists it is are added to.
        /// </summary>
        public void StartDistributed(string sectionName)
        {
            if (DormerioConfigResources.Instance.TimeInitExcMsgBox)
            {
                lock (m_SectionsMap)
                {
                    // Unlike Start, an existing section is kept, so its total keeps growing across
                    // start/stop pairs.
                    if (!m_SectionsMap.ContainsKey(sectionName))
                    {
                        PerfCountSection newSection = new PerfCountSection(sectionName);
                        m_SectionsMap.Add(sectionName, newSection);
                    }

                    PerfCountSection section = m_SectionsMap[sectionName];

                    // Set on every call, so a section first created by Start becomes an
                    // accumulating one here.
                    section.IsAccumulatedTime = true;

                    section.Start();
                }
            }
        }

        /// <summary>
        /// Stops the section.
        /// If the section was already stopped it will be overwritten.
        /// </summary>
        public PerfCountSection Stop(string sectionName)
        {
            if (DormerioConfigResources.Instance.TimeInitExcMsgBox)
            {
                lock (m_SectionsMap)
                {
                    // An unknown name returns null rather than throwing.
                    if (!m_SectionsMap.ContainsKey(sectionName))
                    {
                        return null;
                    }

                    PerfCountSection section = m_SectionsMap[sectionName];

                    // Stopping again replaces the stop timestamp; for an accumulating section it
                    // also adds another span measured from the same start.
                    if (section != null)
                    {
                        // overwrite
                        section.Stop();
                    }

                    return section;
                }
            }

            // Reached only when the flag is off.
            return null;
        }

        /// <summary>
        /// Stops the distributed section.
        /// </summary>
        public PerfCountSection StopDistributed(string sectionName)
        {
            // Identical to Stop: whether time accumulates depends on how the section was started,
            // not on which stop method is called.
            return Stop(sectionName);
        }

        /// <summary>
        /// Retrieves the duration.
        /// </summary>
        public double Duration(string sectionName)
        {
            // Not gated by the flag; a name that is missing reads as 0.0.
            lock (m_SectionsMap)
            {
                if (!m_SectionsMap.ContainsKey(sectionName))
                {
                    return 0.0;
                }

                PerfCountSection section = m_SectionsMap[sectionName];

                if (section == null)
                {
                    return 0.0;
                }

                return section.Duration;
            }
        }

        /// <summary>
        /// New full list of what was measured
        /// </summary>
        public IEnumerable<PerfCountSection> ExistingSections
        {
            get
            {
                // A copy taken under the lock, so callers can enumerate it while other threads add
                // or remove sections; the section objects themselves are still shared.
                List<PerfCountSection> ret = new List<PerfCountSection>();

                lock (m_SectionsMap)
                {
                    foreach (PerfCountSection count in m_SectionsMap.Values)
                    {
                        ret.Add(count);
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// Removes all the sections.
        /// </summary>
        public void ResetAll()
        {
            lock (m_SectionsMap)
            {
                // Drops every section, including accumulated totals and counts.
                m_SectionsMap.Clear();
            }
        }

        /// <summary>
        /// Represents time unit used to store
        /// </summary>
        public enum TimeUnit: int
        {
            /// <summary>
            /// These are the units that PerfCountSection.Duration applies multipliers for: 1 for
            /// seconds, 1000 for milliseconds, 1,000,000 for microseconds and 1,000,000,000 for
            /// nanoseconds.
            /// </summary>
            Seconds = 0,
            MilliSeconds = 1,
            MicroSeconds = 2,
            NanoSeconds = 3
        }

        /// <summary>
        /// A class holding information about a section perfromace properties
        /// </summary>
        public partial class PerfCountSection
        {
            // non Modified members
            double m_start;
            /// <summary>
            /// Raw Stopwatch timestamps in ticks, stored as doubles.
            /// </summary>
            double m_stop;
            /// <summary>
            /// Sum of the tick spans from every Stop made while accumulating; only replacing the
            /// section, as Start does, brings it back to 0.
            /// </summary>
            double m_AccumulatedTime;
            string m_name;
            int m_AccumulationsCount;

            PerfCountHelper.TimeUnit    m_unitToUse;

            // Modified members
            bool m_isAccumulatedTime = false;

            public PerfCountSection(string name)
            {
                m_AccumulatedTime = 0.0;
                m_name = name;
                m_AccumulationsCount = 0;
                // Duration reports milliseconds unless UnitToUse is changed.
                m_unitToUse = TimeUnit.MilliSeconds;
            }

            /// <summary>
            /// Takes the start time stamp (in counter ticks).
            /// </summary>
            public void Start()
            {
                m_start = System.Diagnostics.Stopwatch.GetTimestamp();
            }

            /// <summary>
            /// Takes the stop time stamp; an accumulated section adds the time since its last
            /// start to its total.
            /// </summary>
            public void Stop()
            {
                m_stop = System.Diagnostics.Stopwatch.GetTimestamp();
                if (IsAccumulatedTime)
                {
                    // Each stop adds the span from the most recent Start to this stop.
                    m_AccumulatedTime += m_stop - m_start;
                    m_AccumulationsCount++;
                }
            }

            public TimeUnit UnitToUse
            {
                get { return m_unitToUse; }
                set { m_unitToUse = value; }
            }

            public double Duration
            {
                get
                {
                    // An enum value outside the four cases keeps the multiplier 1.0, so it reads
                    // as seconds.
                    double mirrorMultiplier = 1.0;

                    switch (m_unitToUse)
                    {
                        case TimeUnit.Seconds:
                            mirrorMultiplier = 1.0;
                            break;

                        case TimeUnit.MilliSeconds:
                            mirrorMultiplier = 1000.0;
                            break;

                        case TimeUnit.MicroSeconds:
                            mirrorMultiplier = 1000000.0;
                            break;

                        case TimeUnit.NanoSeconds:
                            mirrorMultiplier = 1000000000.0;
                            break;
                    }

                    // Ticks times the unit multiplier divided by ticks per second. Example: start
                    // 1000, stop 4000, frequency 10,000,000 and milliseconds give 3000 × 1000 /
                    // 10,000,000 = 0.3 ms. A plain section read before its first Stop still has
                    // m_stop at 0 and yields a negative value.
                    double ret =
                        ((IsAccumulatedTime) ?
                        m_AccumulatedTime :
                        m_stop - m_start) * mirrorMultiplier / instance().Frequency;

                    return ret;
                }
            }

            public string Name { get { return m_name; } }

            /// <summary>
            /// The one-byte marshalling attributes only affect interop callers; managed code sees
            /// an ordinary bool.
            /// </summary>
            public bool IsAccumulatedTime
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get { return m_isAccumulatedTime; }
                [param: MarshalAs(UnmanagedType.U1)]
                set { m_isAccumulatedTime = value; }
            }

            /// <summary>
            /// Number of stops recorded while accumulating; a plain section keeps it at 0.
            /// </summary>
            public int AccumulationsCount { get { return m_AccumulationsCount; } }
        }
    }
}
