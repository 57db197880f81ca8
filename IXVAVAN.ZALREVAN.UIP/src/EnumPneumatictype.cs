namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Pneumatic type of the positioner.
    /// </summary>
    public enum EnumPneumatictype
    {
        SingleActFailSafe = 0,
        SingleActFailFreeze = 1,
        DoubleActFailSafe = 2,
        DoubleActFailFreeze = 3
    }
}
