namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The compiler turns the array slices in Usage.get_value_from_stream into a call to GetSubArray,
    /// which net48 lacks.
    /// </summary>
    internal static class RuntimeHelpers
    {
        public static T[] GetSubArray<T>(T[] array, Range range)
        {
            var (offset, length) = range.GetOffsetAndLength(array.Length);
            T[] result = new T[length];
            Array.Copy(array, offset, result, 0, length);
            return result;
        }
    }
}
