// Stand-in for the studio helpers' float delegate and its invoke-all extension.
namespace ElleLia.Helpers
{
    /// <summary>
    /// A delegate returning a float; see <see cref="DelegateExtensions.InvokeAllMembers"/>.
    /// </summary>
    public delegate float FloatDelegate();

    public static class DelegateExtensions
    {
        /// <summary>
        /// Sum of the values of every subscriber; 0 when there is none.
        /// </summary>
        public static float InvokeAllMembers(this FloatDelegate p_delegate)
        {
            float l_sum = 0f;

            if (p_delegate != null)
            {
                foreach (FloatDelegate l_member in p_delegate.GetInvocationList())
                {
                    l_sum += l_member();
                }
            }

            return l_sum;
        }
    }
}
