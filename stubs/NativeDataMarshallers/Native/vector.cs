// Stand-in for MSVC's std::vector<T> (x64 layout: first, last, end of storage); the elements lie in one block
// from operator new.
using System;

namespace std
{
    internal unsafe struct vector<T> where T : unmanaged
    {
        public T* _Myfirst;
        public T* _Mylast;
        public T* _Myend;

        // std::vector::assign(first, last): the old block is freed, the range copied into a new one.
        public void assign(T* first, T* last)
        {
            ObvoNia_WPFDialogs.@delete(_Myfirst, (ulong)((byte*)_Myend - (byte*)_Myfirst));
            _Myfirst = _Mylast = _Myend = null;
            long bytes = (last - first) * sizeof(T);
            if (bytes > 0)
            {
                _Myfirst = (T*)ObvoNia_WPFDialogs.@new((ulong)bytes);
                Buffer.MemoryCopy(first, _Myfirst, bytes, bytes);
                _Mylast = _Myend = _Myfirst + (last - first);
            }
        }
    }

    internal struct pair<T1, T2> where T1 : unmanaged where T2 : unmanaged
    {
        public T1 first;
        public T2 second;
    }
}
