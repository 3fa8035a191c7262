#region

using System.Globalization;

#endregion

namespace Utility
{
    /// <summary>
    /// Gives the program's own strings by their ids.
    /// </summary>
    public static class StringLookup
    {
        #region Methods

        /// <summary>
        /// Gives the string of an id. The strings stay hidden: each id gives its own decimal text, a
        /// token that the instrument stream, the button map and the lighting setting use as well.
        /// </summary>
        /// <param name="id">The string's id.</param>
        public static string df(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
