// Stand-in for the Breeze.WebApi package (not served by any registry here): the controller
// attribute and the save result that BreezeController and DataRepository use.
using System;
using System.Collections.Generic;
using System.Web.Http.Controllers;
using Newtonsoft.Json;

namespace Breeze.WebApi
{
    /// <summary>Gives the controller a JSON formatter that tolerates the models' back references.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class BreezeControllerAttribute : Attribute, IControllerConfiguration
    {
        public void Initialize(HttpControllerSettings settings, HttpControllerDescriptor descriptor)
        {
            settings.Formatters.JsonFormatter.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
        }
    }

    /// <summary>What a save answers: the saved entities and the keys given to added ones.</summary>
    public class SaveResult
    {
        public List<object> Entities { get; set; }
        public List<KeyMapping> KeyMappings { get; set; }
    }

    public class KeyMapping
    {
        public string EntityTypeName { get; set; }
        public object TempValue { get; set; }
        public object RealValue { get; set; }
    }
}
