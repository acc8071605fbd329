/*
 * Answers by reflection whether a type has a public method or member of a given name. The type is
 * found either by name or by position in a fixed list of eight types. Any failure during the
 * lookup returns false instead of throwing.
 */
using System;
using System.Collections.Generic;

public static class CheckMethodTool
{
	private static List<Type> RegistedInLuaClass = new List<Type>() { 
typeof(Nirvana.ChannelAgent),
typeof(Nirvana.DialogManager),
typeof(Nirvana.LoginData),
typeof(Nirvana.UserInfo),
typeof(Nirvana.ChargeData),
typeof(Nirvana.DeviceTool),
typeof(Nirvana.PayData),
typeof(Nirvana.PayRequest),
};

	public static bool CheckHasMethodInClass(string className, string methodName, Type[] paramType)
	{
		try
		{
			// throwOnError and ignoreCase are both true. An unknown name throws and is caught
			// below, and the name must be resolvable by Type.GetType, which means
			// assembly-qualified outside the calling assembly and mscorlib.
			Type type = Type.GetType(className, true, true);
			return CheckMethod(type, methodName, paramType);
		}
		catch
		{
			return false;
		}
	}


	public static bool CheckHasMethodInClassByIndex(int index, string methodName, Type[] paramType)
	{
		try
		{
			// Index selects by list position; a negative index passes this test, throws in the
			// indexer, and the catch turns that into false.
			if (RegistedInLuaClass.Count > index)
			{
				Type classType = RegistedInLuaClass[index];
				return CheckMethod(classType,methodName,paramType);
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	private static bool CheckMethod(Type classType, string methodName, Type[] paramType)
	{
		// With parameter types, only a public overload with exactly those types matches; with
		// null, any public method of that name does.
		if (paramType != null)
			return classType.GetMethod(methodName, paramType) != null;
		var methodInfos = classType.GetMethods();
		for (int i = 0; i < methodInfos.Length; ++i)
		{
			if (methodInfos[i].Name == methodName)
				return true;
		}
		return false;
	}

	public static bool CheckHasMemberInClass(string className, string memberName)
	{
		try
		{
			Type type = Type.GetType(className, true, true);
			return CheckMember(type, memberName);
		}
		catch
		{
			return false;
		}
	}
	public static bool CheckHasMemberNameInClassByIndex(int index, string memberName)
	{
		try
		{
			if (RegistedInLuaClass.Count > index)
			{
				Type classType = RegistedInLuaClass[index];
				return CheckMember(classType, memberName);
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	private static bool CheckMember(Type type, string memberName)
	{
		// GetMember returns only public members of that name, so any non-empty result yields true.
		var memberInfos = type.GetMember(memberName);
		for (int i = 0; i < memberInfos.Length; ++i)
		{
			if (memberInfos[i].Name == memberName)
				return true;
		}
		return false;
	}

	public static bool CheckHasKeyInEnum(Type enumType, object value)
	{
		// No try/catch here, so exceptions from Enum.IsDefined, such as a non-enum type, reach the
		// caller.
		return Enum.IsDefined(enumType, value);
	}
}
