using System;
using System.Collections.Generic;
using System.Linq;
using Breeze.WebApi;
using Newtonsoft.Json.Linq;
using RENVATEC.Data.Interfaces;
using RENVATEC.Data.Models;

namespace RENVATEC.Data
{
    /// <summary>Saves Breeze's save bundles through the data service.</summary>
    public class DataRepository
    {
        /// <summary>The types of the entities the API hands out, which a bundle may save.</summary>
        private static readonly Dictionary<string, Type> EntityTypes = new[]
        {
            typeof(RENVATECFactory), typeof(RENVATECSubFactory), typeof(RENVATECMachine), typeof(RENVATECProgram), typeof(RENVATECUser)
        }.ToDictionary(t => t.Name);

        private readonly IMMSDataService dataService;

        public DataRepository(IMMSDataService dataService)
        {
            this.dataService = dataService;
        }

        /// <summary>
        /// Saves each entity of the bundle in order (entityAspect.entityTypeName and entityState Added,
        /// Modified or Deleted), all or none: every entity is checked before the first is written;
        /// answers the saved entities and the keys given to added ones.
        /// </summary>
        public SaveResult SaveChanges(JObject saveBundle)
        {
            var result = new SaveResult { Entities = new List<object>(), KeyMappings = new List<KeyMapping>() };
            var realKeys = new Dictionary<string, string>();
            foreach (JObject entity in saveBundle["entities"])
            {
                dataService.SaveEntity(entity.ToObject(EntityType(entity)), (string)entity["entityAspect"]["entityState"], true);
            }
            foreach (JObject entity in saveBundle["entities"])
            {
                var aspect = (JObject)entity["entityAspect"];
                string entityTypeName = (string)aspect["entityTypeName"];
                string entityState = (string)aspect["entityState"];
                Type type = EntityType(entity);

                // An entity that names one added earlier in the bundle gets that one's real key.
                string tempKey = (string)entity["UID"];
                foreach (JProperty property in entity.Properties().Where(p => p.Value is JValue && realKeys.ContainsKey(p.Value.ToString())).ToList())
                {
                    property.Value = realKeys[property.Value.ToString()];
                }
                object saved = entity.ToObject(type);
                string uid = dataService.SaveEntity(saved, entityState);
                type.GetProperty("UID").SetValue(saved, uid);
                var user = saved as RENVATECUser;
                if (user != null)
                {
                    user.Password = null;
                }
                if (entityState == "Added")
                {
                    realKeys[tempKey] = uid;
                    result.KeyMappings.Add(new KeyMapping { EntityTypeName = entityTypeName, TempValue = tempKey, RealValue = uid });
                }
                result.Entities.Add(saved);
            }
            return result;
        }

        private static Type EntityType(JObject entity)
        {
            string entityTypeName = (string)entity["entityAspect"]["entityTypeName"];
            Type type;
            if (!EntityTypes.TryGetValue(entityTypeName.Split(':')[0], out type))
            {
                throw new InvalidOperationException("Entities of type " + entityTypeName + " can't be saved.");
            }
            return type;
        }
    }
}
