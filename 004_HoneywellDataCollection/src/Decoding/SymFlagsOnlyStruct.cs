using System.Runtime.InteropServices;

namespace Honeywell.DataCollection.Decoding
{
        internal struct SymFlagsOnlyStruct
        {
            /// <summary>
            /// Total size of this structure
            /// </summary>
            public int structSize;
            /// <summary>
            /// Which flags are defined
            /// </summary>
            public BitMask m_mask;
            /// <summary>
            /// Actual flag values defined by masklist.
            /// </summary>
            public SymFlags m_flags;

            /// <summary>Sets the structure size and enables the
            /// symbology for all flags.</summary>
            /// <param name="v">Not used.</param>
            public SymFlagsOnlyStruct(int v)
            {
                structSize = Marshal.SizeOf(typeof(SymFlagsOnlyStruct));
                m_mask = BitMask.ALL;
                m_flags = SymFlags.SYMBOLOGY_ENABLE;
            }
        }

}
