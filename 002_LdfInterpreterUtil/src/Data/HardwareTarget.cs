/*
 * Three hardware targets, numbered consecutively from zero: HCS12, RH850, S32K.
 */
namespace LdfInterpreterUtil.Data
{
    public enum HardwareTarget { HCS12 = 0, RH850, S32K }
}
