/*
 * Keeps freed objects on a stack for reuse: Get pops one, or builds a new T when the stack is
 * empty, Free pushes it back, and Empty drops all kept items, each under a single lock.
 */
using System.Collections.Generic;

namespace Talvevan.MelreNor.Watbus
{
  public class Pool<T> where T : new()
  {
      public T Get()
      {
          lock(sync)
          {
            counter++;
            if (items.Count == 0)
                return new T();
            return items.Pop();
          }
      }

      public void Free(T item)
      {
          lock(sync)
          {
            counter--;
            items.Push(item);
          }
      }

      public void Empty()
      {
          lock(sync) {
            items.Clear();
          }
      }

      Stack<T> items = new Stack<T>();
      object sync = new object();
      long counter = 0;
  }
}
