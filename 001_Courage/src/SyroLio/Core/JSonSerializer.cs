/*
 * Wraps Newtonsoft.Json around one shared settings object that both Serialize and Deserialize
 * pass, so the nested contract resolver alone decides which members appear and how objects are
 * built. The resolver collects fields across the type hierarchy, opens every collected field for
 * both reading and writing, and supplies an uninitialized-object creator when the base resolver
 * finds no usable constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace SyroLio.Core
{
    /// <summary>
    /// JSON with Unity's field rules: public and [SerializeField] instance fields, never properties,
    /// readonly or [NonSerialized] fields. Lists and dictionaries read from JSON replace the ones a
    /// constructor made.
    /// </summary>
    public static class JSonSerializer
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new SerializedFieldsContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj, Settings);
        }

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }

        private sealed class SerializedFieldsContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                // Climbs from the type through each base class, stopping before object, so private
                // fields of base classes are found too; DeclaredOnly keeps an inherited field from
                // being listed twice.
                for (var type = objectType; type != null && type != typeof(object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // IsInitOnly is true for readonly fields and IsNotSerialized for
                        // [NonSerialized] ones, so a private [SerializeField] field passes while a
                        // public readonly field does not.
                        if ((field.IsPublic || field.IsDefined(typeof(SerializeField), true)) && !field.IsNotSerialized && !field.IsInitOnly)
                            members.Add(field);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                // Forces read and write access on each collected field, private ones included, so
                // the field list from GetSerializableMembers alone decides what is written and
                // read.
                property.Readable = true;
                property.Writable = true;
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                // Like Unity, a type without a parameterless constructor is made without running one.
                if (contract.DefaultCreator == null && !objectType.IsAbstract)
                    contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                return contract;
            }
        }
    }
}
