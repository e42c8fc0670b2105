/*
 * Plate action codes whose values equal NPRequestTypeTag's backup, restore and plate-click
 * members.
 */
namespace NPA
{

    public enum NPPlateActionType
    {
        NPPlateActionTypeDataBackup = 7500,

        NPPlateActionTypeDataRestore = 7501,

        NPPlateActionTypeMeta = 7600
    }

}
