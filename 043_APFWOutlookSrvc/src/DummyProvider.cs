/*
 * An IServiceProvider whose explicit GetService returns null for every requested type.
 */
using System;

public class DummyProvider : System.IServiceProvider
{
	public DummyProvider()
	{
	}

   #region IServiceProvider Members
   object System.IServiceProvider.GetService(Type type)
   {
      return null;
   }
   #endregion 
}
