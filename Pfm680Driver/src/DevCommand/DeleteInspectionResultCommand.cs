/*
 * Builds the delete-inspection-result frame. Its parameters are the four bytes of the id in
 * BitConverter's host byte order.
 */
using System;
using Pfm680Driver.Data;
using Pfm680Driver.DevData;

namespace Pfm680Driver.DevCommand
{
    internal class DeleteInspectionResultCommand : DataFrame
    {
        public DeleteInspectionResultCommand(uint inspectionId) : base (CMD_DELETE_INSPECTION_RESULT, BitConverter.GetBytes(inspectionId))
        {

        }

    }
}
