using System;
using System.Collections.Generic;
using System.Linq;
using RENVATEC.Data.Models;
using RENVATECStrings.Properties;
using SPF.Client.Schema.Interface;

namespace RENVATEC.Service
{
    public partial class RENVATECDataService
    {
        private RENVATECProgram ToProgram(IObject program)
        {
            return new RENVATECProgram { UID = program.UID, Name = program.Name, VersionNumber = Property(program, "IMMSProgram", "Version") };
        }

        private string SaveProgram(RENVATECProgram program, string entityState)
        {
            return Save(ProgramClass, program.UID, program.Name, entityState, Resources.Dao_RoutineNameExist,
                o => o.SetPropertyValue("IMMSProgram", "Version", program.VersionNumber), null, null);
        }
    }
}
