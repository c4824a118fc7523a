/*
 * Checks by reflection that the Type, RVA and Offset values given by name on an AttributeAttribute
 * come back unchanged from the private method it marks.
 */
using System.Reflection;
using Cpp2ILInjected;
using Xunit;

public class AttributeAttributeTests
{
	[AttributeAttribute(Type = typeof(string), RVA = "0x1A0", Offset = "0x9A0")]
	private void Injected()
	{
	}

	[Fact]
	public void FieldsSetByNameAreReadBack()
	{
		var attribute = typeof(AttributeAttributeTests).GetMethod(nameof(Injected), BindingFlags.NonPublic | BindingFlags.Instance).GetCustomAttribute<AttributeAttribute>();
		Assert.Equal(typeof(string), attribute.Type);
		Assert.Equal("0x1A0", attribute.RVA);
		Assert.Equal("0x9A0", attribute.Offset);
	}
}
