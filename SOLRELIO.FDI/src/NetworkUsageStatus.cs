/*
 * Names the network traffic states: none, idle, master-to-slave, slave-to-master and burst
 * messages, each for a primary or secondary master.
 */
namespace SOLRELIO.FDI
{
    public enum NetworkUsageStatus
    {
        /// <summary>
        /// None is the default value, zero.
        /// </summary>
        None,
        Idle,
        PrimaryMasterToSlave,
        SecondaryMasterToSlave,
        SlaveToPrimaryMaster,
        SlaveToSecondaryMaster,
        BurstToPrimaryMaster,
        BurstToSecondaryMaster
    }
}
