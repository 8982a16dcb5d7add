/*
 * Two plain data holders with public fields that start at zero or false and hold no logic of their
 * own.
 */
using System.Windows.Forms;
#region Rot
namespace Talvevan.IxvaTix
{
    public class RotTCurveClass
    {
        /// <summary>
        /// Starts false, and nothing in this class sets or clears it.
        /// </summary>
        public bool WritePending = false;
        public float Filament = 0;
        public float Tc = 0;
        public float CalSp = 0;
        public float Offset = 0;
        public float WattageGain = 0;
        public float Time = 0;
        /// <summary>
        /// These byte fields also default to 0, and nothing here ties each to a float.
        /// </summary>
        public byte CalSpMemberNumber = 0;
        public byte TemperatureMemberNumber = 0;
        public byte OffsetMemberNumber = 0;
        public byte RefTcMemberNumber = 0;
    }
    public class R_Ro_Class
    {
        
        /// <summary>
        /// Starts false, and nothing here changes it.
        /// </summary>
        public bool WritePending = false;
        public float Filament = 0;
        public float Ro = 0;
        public float R = 0;
        public float R_Ro = 0;
        public byte R_Ro_MemberNumber = 0;
        public byte FilamentMemberNumber = 0;
        public byte Ro_MemberNumber = 0;
        public byte R_MemberNumber = 0;
    }
    #endregion Rot
}
