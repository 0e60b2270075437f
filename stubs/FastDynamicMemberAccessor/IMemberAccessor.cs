// Stand-in for FastDynamicMemberAccessor's IMemberAccessor (not the real library): the interface the
// vendored src/FastDynamicMemberAccessor/MemberAccessor.cs implements.
namespace FastDynamicMemberAccessor
{
    public interface IMemberAccessor
    {
        object Get(object target);
        void Set(object target, object value);
    }
}
