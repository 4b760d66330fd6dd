/*
 * Builds one override record for an entity whose single variable sets a network name, and puts the
 * record in an overrides database. It then writes that database into a Hashtable, reads the table
 * into a second, empty database, and prints each entity, record GUID and variable found there.
 * Serialize writes with true and reads with false, so one table carries the data out and back.
 */
using System;
using System.Collections;
using Belrivel.Overrides;
using Belrivel.PluginAutoSettings.AutoVariable;

namespace OverridesExample
{
	class Program
	{
		static void Main(string[] args)
		{
			// The first command-line argument names the entity; without one a fixed default path
			// is used.
			string entity = args.Length > 0 ? args[0] : "robot/arm";

			// One record of the entity, overriding its network name.
			AutoVarialeSimpleText networkName = (AutoVarialeSimpleText)AutoVariables.CreateFromType(AutoVariables.TypeSimpleText);
			networkName.Name = "Network Name";
			networkName.Identifier = "networkname";
			networkName.Text = "net1";
			Hashtable variableHash = new Hashtable();
			networkName.Serialize(variableHash, true);

			RecordGUIDItem record = new RecordGUIDItem(Guid.NewGuid().ToString(), entity, null);
			record.AddVariable(new PHXSafePropertiesVariableOverride(entity, record.Guid, variableHash));
			((RecordVariable)record.Variables[0]).Active = true;
			OverridesDatabase database = new OverridesDatabase();
			database.AddRecordGUID(record);

			Hashtable saved = new Hashtable();
			database.Serialize(saved, true);
			Console.WriteLine("serialized: " + saved["typeof"] + ", " + saved["entities"] + " entity");

			OverridesDatabase read = new OverridesDatabase();
			read.Serialize(saved, false);
			foreach (EntityOwner owner in read.Entities)
			{
				foreach (RecordGUIDItem item in owner.RecordsGUIDS)
				{
					foreach (RecordVariable variable in item.Variables)
					{
						Console.WriteLine(owner.FullName + " " + item.Guid + ": " + variable.VariableAsAutoVariable.ToSettingsString() + (variable.Active ? " (active)" : ""));
					}
				}
			}
		}
	}
}
