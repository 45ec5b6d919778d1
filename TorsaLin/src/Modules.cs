/*
 * An ordered list of module types. Add accepts only types that derive from BaseModule of
 * themselves, and adding one type twice lists it twice.
 */
using System;
using System.Collections.Generic;

namespace TorsaLin
{
  public class Modules: System.Collections.Generic.IEnumerable<Type>
  {
    private List<Type> modules = new List<Type>();

    public void Add<T>() where T: BaseModule<T> => modules.Add(typeof(T));

    public IEnumerator<Type> GetEnumerator() => modules.GetEnumerator();
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => modules.GetEnumerator();
  }
}
