using System;

namespace BelroRen.DiffViewer
{
    /// <summary>
    /// This interface allows the DiffEngine to compare
    /// two lists without knowing anything about the underlying
    /// implementation (list, array, Document object, string, etc).
    /// </summary>
    public interface IDiffList
    {
        /// <summary>
        /// The number of entities in this object's list.
        /// </summary>
        /// <returns>The number of entities in the list</returns>
        int Count();
        /// <summary>
        /// Retrieves a certain item based off its index.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        IComparable GetByIndex(int index);
    }
}
