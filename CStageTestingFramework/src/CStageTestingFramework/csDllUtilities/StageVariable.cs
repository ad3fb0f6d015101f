/*
 * Numbers the derived staging outputs, starting at 1. Each item has a display form (1 to 22) and,
 * for most items, a storage form (23 to 38). The AJCC-style T, N and M items each have a
 * descriptor entry right after their value.
 */
namespace CStageTestingFramework.csDllUtilities
{
    /// <summary>
    ///     Derived stage variables.
    /// </summary>
    public enum StageVariable : int
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 names no member.
        /// </summary>
        T_Display = 1,
        T_Descriptor_Display = 2,
        N_Display = 3,
        N_Descriptor_Display = 4,
        M_Display = 5,
        M_Descriptor_Display = 6,
        AJCC_Stage_Display = 7,
        AJCC7_T_Display = 8,
        AJCC7_T_Descriptor_Display = 9,
        AJCC7_N_Display = 10,
        AJCC7_N_Descriptor_Display = 11,
        AJCC7_M_Display = 12,
        AJCC7_M_Descriptor_Display = 13,
        AJCC7_Stage_Display = 14,
        T77_Display = 15,
        N77_Display = 16,
        M77_Display = 17,
        SS77_Stage_Display = 18,
        T2000_Display = 19,
        N2000_Display = 20,
        M2000_Display = 21,
        SS2000_Stage_Display = 22,
        /// <summary>
        /// The storage block holds fewer items than the display block: the 1977 and 2000 summary
        /// stages keep only their stage here, with no T, N or M.
        /// </summary>
        T_Storage = 23,
        T_Descriptor_Storage = 24,
        N_Storage = 25,
        N_Descriptor_Storage = 26,
        M_Storage = 27,
        M_Descriptor_Storage = 28,
        AJCC_Stage_Storage = 29,
        AJCC7_T_Storage = 30,
        AJCC7_T_Descriptor_Storage = 31,
        AJCC7_N_Storage = 32,
        AJCC7_N_Descriptor_Storage = 33,
        AJCC7_M_Storage = 34,
        AJCC7_M_Descriptor_Storage = 35,
        AJCC7_Stage_Storage = 36,
        SS77_Stage_Storage = 37,
        SS2000_Stage_Storage = 38,
        /// <summary>
        /// This is one past the last real member, so counting from 1 while below it visits all 38
        /// entries.
        /// </summary>
        enNumStageVariables = 39,
    }
}
