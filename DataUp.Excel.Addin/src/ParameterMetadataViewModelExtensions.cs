/*
 * Copies a ParameterDetail onto a parameter view model and returns that model; when the target is
 * null a new model is created, so callers must use the returned object rather than the original
 * reference.
 */
using System;

namespace DataUp.Excel.Addin
{
    public static class ParameterMetadataViewModelExtensions
    {
        public static ParameterMetadataViewModel SetValuesFrom(this ParameterMetadataViewModel thisObject, DataUp.Excel.BizLogic.ParameterDetail metadata)
        {
            if (thisObject == null)
            {
                thisObject = new ParameterMetadataViewModel();
            }
            // Entity name and name are trimmed, and null stays null; descriptions, type and units
            // are copied unchanged. A null metadata argument throws here.
            thisObject.EntityName = metadata.EntityName == null
                ? metadata.EntityName
                : metadata.EntityName.Trim();
            thisObject.EntityDescription = metadata.EntityDescription;
            thisObject.Name = metadata.Name == null
                ? metadata.Name
                : metadata.Name.Trim();
            thisObject.Description = metadata.Description;
            thisObject.Type = metadata.Type;
            thisObject.Units = metadata.Units;

            return thisObject;
        }
    }
}
