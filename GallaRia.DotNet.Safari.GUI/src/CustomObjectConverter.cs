/*
 * Turns an object into a property table for the property grids, and checks a typed value against
 * a property type. ObjectToDataTable walks the public fields and properties of the object: each
 * becomes a row with its nesting Level, its DataType (assembly-qualified, so Type.GetType finds it
 * again), its Property name (the language key for the Display column, which the caller fills) and
 * its Value. A member holding a nested object gets a heading row with no value, followed by the
 * rows of its own members one level deeper; a null member gets a row with an empty value.
 */
using System;
using System.Data;
using System.Reflection;

namespace GallaRia.DotNet.Safari.GUI
{
	public class CustomObjectConverter
	{
		public static DataTable ObjectToDataTable(string strTableName, object objSource)
		{
			DataTable dtProps = new DataTable(strTableName);
			dtProps.Columns.Add("Level", typeof(int));
			dtProps.Columns.Add("DataType", typeof(string));
			dtProps.Columns.Add("Property", typeof(string));
			dtProps.Columns.Add("Display", typeof(string));
			dtProps.Columns.Add("Value", typeof(string));
			if (objSource != null)
				addMembers(dtProps, objSource, 0);
			return dtProps;
		}

		private static void addMembers(DataTable dtProps, object objSource, int intLevel)
		{
			foreach (MemberInfo member in objSource.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
			{
				Type typ;
				object objValue;
				if (member is FieldInfo)
				{
					typ = ((FieldInfo)member).FieldType;
					objValue = ((FieldInfo)member).GetValue(objSource);
				}
				else if (member is PropertyInfo && ((PropertyInfo)member).CanRead && ((PropertyInfo)member).GetIndexParameters().Length == 0)
				{
					typ = ((PropertyInfo)member).PropertyType;
					objValue = ((PropertyInfo)member).GetValue(objSource, null);
				}
				else
					continue;

				bool blnLeaf = objValue == null || isSimple(objValue.GetType());
				if (objValue != null)
					typ = objValue.GetType();
				dtProps.Rows.Add(new object[] { intLevel, typ.AssemblyQualifiedName, member.Name, member.Name,
					blnLeaf && objValue != null ? objValue.ToString() : "" });
				if (!blnLeaf)
					addMembers(dtProps, objValue, intLevel + 1);
			}
		}

		private static bool isSimple(Type typ)
		{
			return typ.IsPrimitive || typ.IsEnum || typ == typeof(string) || typ == typeof(decimal) || typ == typeof(DateTime);
		}

		/// <summary>
		/// True when strValue can be read as a value of typ. A Boolean, enum or integer value that
		/// cannot be read throws with the language key STR_ERR_BOOL, STR_ERR_ENUM or STR_ERR_INT as
		/// its message; any other type that cannot take the value returns false.
		/// </summary>
		public static bool isValidValue(string strValue, Type typ)
		{
			if (typ == typeof(bool))
			{
				bool blnValue;
				if (!Boolean.TryParse(strValue, out blnValue))
					throw new Exception("STR_ERR_BOOL");
			}
			else if (typ.IsEnum)
			{
				if (!Enum.IsDefined(typ, strValue))
					throw new Exception("STR_ERR_ENUM");
			}
			else if (typ == typeof(int) || typ == typeof(short) || typ == typeof(long) || typ == typeof(byte))
			{
				long lngValue;
				if (!Int64.TryParse(strValue, out lngValue))
					throw new Exception("STR_ERR_INT");
				try { Convert.ChangeType(lngValue, typ); }
				catch (OverflowException) { throw new Exception("STR_ERR_INT"); }
			}
			else
			{
				try { Convert.ChangeType(strValue, typ); }
				catch { return false; }
			}
			return true;
		}
	}
}
