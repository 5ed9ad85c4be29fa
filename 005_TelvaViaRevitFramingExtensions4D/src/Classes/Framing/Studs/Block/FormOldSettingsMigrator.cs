/*
 * Turns old vertical-stud settings into a new custom connection holding one standard join item,
 * named with the localized stud caption, whose rotation, layer-depth flag and type are copied from
 * the old settings.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;
using TelvaVia.Revit.FramingExtensions4D.Classes.Framing.CustomJoins.Migrate.FrameJoins;
using TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Studs.Block
{
    public static class FormOldSettingsMigrator
    {
        /// <summary>
        /// oldSettings must not be null, because its properties are read directly when the join
        /// item is filled in.
        /// </summary>
        public static CustomConnectionBase Migrate(VerticalStudsFrameInfo oldSettings)
        {

            CustomConnectionBase connection = new CustomConnectionBase();

            connection.Definition.ConfigurationName = FramingLocalizationUtils.GetString("globalCaptionStud", "");

            CustomJoinItemWithType newStandardJoin = MigrateTJoinsToCustom.CreateStandard();
            // The old form described one stud per block, so the migrated item is a single centered
            // join.
            newStandardJoin.JoinItemDefinition.Position = JoinItemPossition.Center;
            newStandardJoin.JoinItemDefinition.Count = 1;
            newStandardJoin.JoinItemDefinition.Rotate180 = oldSettings.Rotate180;
            newStandardJoin.JoinItemDefinition.DepthByLayer = oldSettings.UseCoreData;
            // The old settings are passed in their CommonTypeInfoBase form, so their type
            // information is carried over.
            newStandardJoin.TypeDefinition = new SerializedTypeByDepth((CommonTypeInfoBase)oldSettings);

            connection.Definition.Items.Add(newStandardJoin);

            return connection;

        }
    }
}
