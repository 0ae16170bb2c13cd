// Stand-in for MyBox's ConditionalField inspector attribute. It only hides fields in the editor's
// inspector, so outside the editor it has no behaviour.
using UnityEngine;

namespace MyBox
{
    public class ConditionalFieldAttribute : PropertyAttribute
    {
        public ConditionalFieldAttribute(string fieldToCheck, bool inverse = false, params object[] compareValues)
        {
        }
    }
}
