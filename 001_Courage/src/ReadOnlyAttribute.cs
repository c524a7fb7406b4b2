using UnityEngine;

/*
 * Использование: [ReadOnly] для сериализуемых объектов.
 */
public class ReadOnlyAttribute : PropertyAttribute
{

}
