/*
 * Copies objects either whole, through a binary serialization round trip in GenericCopier, or
 * field by field, writing public fields of the source into target fields that match on both name
 * and type.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace SyroLio.Utils
{
    public static class CloneUtils
    {
        public static TObject Clone<TObject>(TObject obj)
        {
            return GenericCopier<TObject>.DeepCopy(obj);
        }

        public static object Clone(object obj){
            return GenericCopier<object>.DeepCopy(obj);
        }

        /// <summary>
        /// Применить все подходящие поля из source. Таким образом мы можем использовать подобие perfect clone.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="source"></param>
        public static void ApplyAvailableFields(object target, object source)
        {
            var sourceMap = GetFieldsMap(source); 
            var targetMap = GetFieldsMap(target);
            
            // Source fields absent from the target are skipped, and target fields absent from the
            // source keep their current values.
            foreach (var field in sourceMap.Keys)
            {
                if (!targetMap.ContainsKey(field))
                    continue;
                
                var sourceField = sourceMap[field];
                var targetField = targetMap[field];
                targetField.SetValue(target, sourceField.GetValue(source));
            }
        }

        private static Dictionary<string, FieldInfo> GetFieldsMap(object source)
        {
            var result = new Dictionary<string, FieldInfo>();
            var fields = source.GetType().GetFields();
            
            foreach (var field in fields)
            {
                // The key joins name and type, for example "Count_System.Int32", so a field with
                // the same name but a different type in the other object is not copied.
                result.Add(field.Name + "_" + field.FieldType, field);
            }

            return result;
        }
    }
}
