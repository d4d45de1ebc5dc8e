/*
 * Bill type codes, each pinned to an explicit number from 10001 to 10023, so the numbers stay
 * fixed no matter how the members are ordered.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
    public enum BillType
    {
        Bank = 10001,
        Individual = 10002,
        State = 10003,
        StState = 10004,

        JFile = 10005,
        Partnership = 10006,
        IndividualExt = 10007,
        SVC = 10008,
        StBank = 10009,
        Corp = 10010,
        /// <summary>
        /// 10011 is not assigned, so casting 10011 to BillType gives a value that matches no named
        /// member.
        /// </summary>
        EO = 10012,
        Payroll94xPin = 10013,
        Payroll940 = 10014,
        Payroll944 = 10015,
        Payroll941Period1 = 10016,
        Payroll941Period2 = 10017,
        Payroll941Period3 = 10018,
        Payroll941Period4 = 10019,
        Misc = 10020,
        EmpBenefit = 10021,
        BusExtension = 10022,
        BusState = 10023,
    }
}
