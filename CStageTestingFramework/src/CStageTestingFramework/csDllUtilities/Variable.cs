/*
 * Numbers the staging inputs in two blocks: collaborative-stage fields from 1 to 34 and other
 * record fields from 100 to 107. Each block ends with a sentinel one past its last member.
 */
namespace CStageTestingFramework.csDllUtilities
{
    /// <summary>
    ///     Input variables.
    /// </summary>
    public enum Variable : int
    {
        /// <summary>
        /// csDll_v2 casts these values straight to the native library's variable enum when reading
        /// or setting values, so each member must keep its number.
        /// </summary>
        CS_Size = 1,
        CS_Extension = 2,
        CS_TSExtEval = 3,
        CS_LymphNodes = 4,
        CS_LymphNodesEval = 5,
        CS_RegNodesPos = 6,
        CS_RegNodesExam = 7,
        CS_MetsAtDx = 8,
        CS_MetsEval = 9,
        CS_SSF1 = 10,
        CS_SSF2 = 11,
        CS_SSF3 = 12,
        CS_SSF4 = 13,
        CS_SSF5 = 14,
        CS_SSF6 = 15,
        CS_SSF7 = 16,
        CS_SSF8 = 17,
        CS_SSF9 = 18,
        CS_SSF10 = 19,
        CS_SSF11 = 20,
        CS_SSF12 = 21,
        CS_SSF13 = 22,
        CS_SSF14 = 23,
        CS_SSF15 = 24,
        CS_SSF16 = 25,
        CS_SSF17 = 26,
        CS_SSF18 = 27,
        CS_SSF19 = 28,
        CS_SSF20 = 29,
        CS_SSF21 = 30,
        CS_SSF22 = 31,
        CS_SSF23 = 32,
        CS_SSF24 = 33,
        CS_SSF25 = 34,
        enNumVariables = 35,
        /// <summary>
        /// Values 36 to 99 name no member.
        /// </summary>
        Histology = 100,
        Site = 101,
        Behavior = 102,
        Grade = 103,
        Age = 104,
        LVI = 105,
        YearDx = 106,
        CSVer_Original = 107,
        enNumOtherVariable = 108,
    }
}
