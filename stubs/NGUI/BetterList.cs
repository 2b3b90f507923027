// Stand-in for NGUI BetterList<T> (plain growable array with public buffer and size).
using System;
using System.Collections.Generic;

public class BetterList<T>
{
    public T[] buffer;
    public int size;

    public T this[int i] { get => buffer[i]; set => buffer[i] = value; }

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < size; ++i) yield return buffer[i];
    }

    public void Add(T item)
    {
        // Capacity starts at 8 and then doubles; NGUI's BetterList starts at 32.
        if (buffer == null || size == buffer.Length) Array.Resize(ref buffer, Math.Max(8, size * 2));
        buffer[size++] = item;
    }

    public void Clear() { size = 0; }

    public int IndexOf(T item) => buffer == null ? -1 : Array.IndexOf(buffer, item, 0, size);

    public bool Contains(T item) => IndexOf(item) >= 0;

    public bool Remove(T item)
    {
        int i = IndexOf(item);
        if (i < 0) return false;
        RemoveAt(i);
        return true;
    }

    public void RemoveAt(int index)
    {
        if (index < 0 || index >= size) return;
        --size;
        Array.Copy(buffer, index + 1, buffer, index, size - index);
        buffer[size] = default;
    }

    public T Pop()
    {
        if (size == 0) return default;
        T item = buffer[--size];
        buffer[size] = default;
        return item;
    }
}
