/*
 * Static front to a TemplateManager: Config must run first, storing the manager and building
 * buffMutexRules, and the getters forward to that manager.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Battle
{ 
	public class TemplateProxy
	{
		private static TemplateManager _templateManager;
		private static Dictionary<string , string> _buffMutexRules;

		public TemplateProxy ()
		{
		}
		
		public static void Config( TemplateManager templateManager )
		{
			_templateManager = templateManager;
			_buffMutexRules = new Dictionary<string, string>();

			List<BuffMutexTemplate> mutexTemplateList = _templateManager.GetTemplateList<BuffMutexTemplate>();

			Type mutextPropertyType = typeof( BuffMutexTemplate );
			PropertyInfo[] propertyArray = mutextPropertyType.GetProperties( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );

			// For each mutex template, every instance property except buff_type becomes an entry
			// keyed by buff_type, an underscore and the property name, so buff_type A and property
			// B give key A_B. Values that are not strings are stored as null, and a later template
			// with the same key overwrites an earlier one.
			foreach (var item in mutexTemplateList) {
				foreach (var property in propertyArray) {
					if( string.Equals( property.Name , "buff_type" ) == false )
					{
						_buffMutexRules[item.buff_type +"_"+ property.Name] =	property.GetValue(item , null) as string;
					}
				}
			}
		}

		public static T GetTemplate<T>( string key )
		{
			return _templateManager.GetTemplate<T>( key );
		}
		
		public static Dictionary<string,object> GetTemplateMap<T>()
		{
			return _templateManager.GetTemplateMap<T>();
		}

		public static List<T> GetTemplateList<T>()
		{
			return _templateManager.GetTemplateList<T>();
		}

		public static Dictionary<string , string> buffMutexRules {
			get {
				return _buffMutexRules;
			}
		}
	}
}
