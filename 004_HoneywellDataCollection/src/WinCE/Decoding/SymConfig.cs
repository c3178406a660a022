/*
 * Holds one symbology's decoder settings in rangeStruct, which is passed by ref to the native
 * DecodeDefs calls. The constructor classifies the symbology as flags-and-length or flags-only,
 * sizes the struct to match and loads the default settings into it. The flags, mask and length
 * properties edit only this managed copy. WriteConfig sends the copy to the native layer and
 * ReadConfig or construction reloads it. Native calls that return anything other than
 * RESULT_SUCCESS are raised as DecodeException carrying that Result.
 */
using System;

using System.Runtime.InteropServices;

namespace Honeywell.DataCollection.WinCE.Decoding
{
        #region Declarations
    public enum TriggerKeyEnum 
    {
        /// <summary>
        /// 13 is the carriage-return code produced by the Enter key.
        /// </summary>
        TK_ENTER = 13,
        TK_NONE  = 0,
		TK_ONSCAN	= 0xC1
    }
        #endregion
}

namespace Honeywell.DataCollection.Decoding
{
    public class SymbologyConfig : IDisposable
    {
        #region Private Data
        /// <summary>
        /// Fixed at construction and passed to every native call this object makes.
        /// </summary>
        private SymID m_symId;
        /// <summary>
        /// Chosen once by GetInstanceType; it decides the reported struct size and whether the
        /// length setters are allowed.
        /// </summary>
        private ConfigType m_type;
        // This is the managed config struct that is passed to the native layer
        internal SymFlagsRangeStruct rangeStruct = new SymFlagsRangeStruct(0);
        #endregion

        #region Constructor

        /// <summary>
        /// This constructor is used when instantiating decoder config by enum
        /// </summary>
        /// <param name="symId">Value for symbology id</param>
        public SymbologyConfig(SymID symId)
        {
            this.m_symId = symId;
            m_type = GetInstanceType(symId);

            if(m_type == ConfigType.FLAGS_AND_LENGTH)
            {
                // Reports the byte size of the full flags-and-length layout, as computed by
                // Marshal.SizeOf.
                rangeStruct.structSize = Marshal.SizeOf(typeof(SymFlagsRangeStruct));
            }
            else
            {
                // Flags-only symbologies get lengths of -1 and the smaller SymFlagsOnlyStruct
                // size, although the same SymFlagsRangeStruct instance is still passed by ref.
                rangeStruct.m_minLength = -1;
                rangeStruct.m_maxLength = -1;
                rangeStruct.structSize = Marshal.SizeOf(typeof(SymFlagsOnlyStruct));
            }

            // Fills rangeStruct with the ST_DEFAULT settings, so the properties hold real values
            // right after construction.
            DecodeDefs.decReadSymbologyConfig(SetupType.ST_DEFAULT, symId, ref rangeStruct);
        }
        #endregion

        /// <summary>
        /// Only suppresses finalization; nothing native is released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #region Private methods

        /// <summary>
        /// Each listed ID, for example SYM_QR, maps to FLAGS_AND_LENGTH. Any other ID falls to
        /// FLAGS_ONLY, and its length setters then throw RESULT_ERR_UNSUPPORTED.
        /// </summary>
        private ConfigType GetInstanceType(SymID ID)
        {
            switch(ID)
            {
                case SymID.SYM_AZTEC:
                case SymID.SYM_CODABAR:
                case SymID.SYM_CODE11:
                case SymID.SYM_CODE128:
                case SymID.SYM_CODE39:
                case SymID.SYM_CODE49:
                case SymID.SYM_CODE93:
                case SymID.SYM_COMPOSITE:
                case SymID.SYM_DATAMATRIX:
                case SymID.SYM_INT25:
                case SymID.SYM_MAXICODE:
                case SymID.SYM_MICROPDF:
                case SymID.SYM_PDF417:
                case SymID.SYM_QR:
                case SymID.SYM_RSS:
                case SymID.SYM_IATA25:
                case SymID.SYM_CODABLOCK:
                case SymID.SYM_MSI:
                case SymID.SYM_STRT25:
                case SymID.SYM_MATRIX25:
                case SymID.SYM_PLESSEY:
                case SymID.SYM_CHINAPOST:
				case SymID.SYM_KOREAPOST:
                case SymID.SYM_TELEPEN:
                case SymID.SYM_CODE16K:
                case SymID.SYM_POSICODE:
				case SymID.SYM_GS1_128:
				case SymID.SYM_HANXIN:
				case SymID.SYM_GRIDMATRIX:
				return ConfigType.FLAGS_AND_LENGTH;

                default:
                return ConfigType.FLAGS_ONLY;
            }
        }

        #endregion

        /// <summary>
        /// Fills the caller's min and max with the native allowed length bounds for m_symId. Both
        /// length setters call it, so an override changes their validation.
        /// </summary>
        public virtual void GetMinMaxRange(ref int min, ref int max)
        {
            Result ret = Result.RESULT_INITIALIZE;

            DecodeBase.trace.WriteLine(">GetMinMaxRange()");

            ret = DecodeDefs.decReadSymbologyMinMaxRange(m_symId, ref min, ref max);

            if (ret != Result.RESULT_SUCCESS)
            {
                throw new DecodeException(ret);
            }

            DecodeBase.trace.WriteLine("<GetMinMaxRange()=" + ret);
        }

        /// <summary>
        /// Replaces rangeStruct with the settings for setType, which discards any property changes
        /// not yet written.
        /// </summary>
        public void ReadConfig(SetupType setType)
        {
            Result ret = Result.RESULT_INITIALIZE;

            DecodeBase.trace.WriteLine(">ReadConfig()");

            ret = DecodeDefs.decReadSymbologyConfig(setType, m_symId, ref rangeStruct);

            if (ret != Result.RESULT_SUCCESS)
            {
                throw new DecodeException(ret);
            }

            DecodeBase.trace.WriteLine("<ReadConfig()=" + ret);
        }

        /// <summary>
        /// Resets the native settings only; rangeStruct is not refreshed, so call ReadConfig to see
        /// the defaults through the properties.
        /// </summary>
        public void SetToDefaults()
        {
            Result ret = Result.RESULT_INITIALIZE;

            DecodeBase.trace.WriteLine(">SetToDefaults()");

            ret = DecodeDefs.decSetSymbologyDefaults( m_symId );

            if (ret != Result.RESULT_SUCCESS)
            {
                throw new DecodeException(ret);
            }

            DecodeBase.trace.WriteLine("<SetToDefaults()=" + ret);
        }

        /// <summary>
        /// Property setters change only the managed copy, so their changes take effect only after
        /// this call.
        /// </summary>
        public void WriteConfig()
        {
            Result ret = Result.RESULT_INITIALIZE;

            DecodeBase.trace.WriteLine(">WriteConfig()");

            ret = DecodeDefs.decWriteSymbologyConfig(m_symId, ref rangeStruct);

            if (ret != Result.RESULT_SUCCESS)
            {
                throw new DecodeException(ret);
            }

            DecodeBase.trace.WriteLine("<WriteConfig()=" + ret);
        }

        #region Property Methods
        /// <summary>
        /// The flags and mask setters store values without any validation.
        /// </summary>
        public SymFlags flags
        {
            get { return rangeStruct.m_flags; }
            set { rangeStruct.m_flags = value; }
        }
        public BitMask mask
        {
            get { return rangeStruct.m_mask; }
            set { rangeStruct.m_mask = value; }
        }
        public int maxLength
        {
            get { return rangeStruct.m_maxLength; }
            set 
            {
                // Rejects flags-only symbologies before querying the native range.
                if(m_type != ConfigType.FLAGS_AND_LENGTH)
                {
                    throw new DecodeException(Result.RESULT_ERR_UNSUPPORTED);
                }

                // Get Min and Max
                int max = 0;
                int min = 0;
                GetMinMaxRange(ref min, ref max);

                // The bounds are inclusive. If the native range is 1..48, then 48 is accepted,
                // while 50 throws RESULT_ERR_PARAMETER and leaves the stored length unchanged.
                if(value < min || value > max)
                {
                    throw new DecodeException(Result.RESULT_ERR_PARAMETER);
                }

                rangeStruct.m_maxLength = value; 
            }
        }
        /// <summary>
        /// Checked against the same native bounds as maxLength; neither setter compares minLength
        /// with maxLength.
        /// </summary>
        public int minLength
        {
            get { return rangeStruct.m_minLength; }
            set
            {
                if(m_type != ConfigType.FLAGS_AND_LENGTH)
                {
                    throw new DecodeException(Result.RESULT_ERR_UNSUPPORTED);
                }

                // Get Min and Max
                int max = 0;
                int min = 0;
                GetMinMaxRange(ref min, ref max);

                if(value < min || value > max)
                {
                    throw new DecodeException(Result.RESULT_ERR_PARAMETER);
                }

                rangeStruct.m_minLength = value; 
            }
        }
        /// <summary>
        /// Fixed at construction from the symbology ID.
        /// </summary>
        public ConfigType symConfigType
        {
            get { return m_type; }
        }
        public SymID symId
        {
            get { return m_symId; }
        }
        #endregion
    }
}
