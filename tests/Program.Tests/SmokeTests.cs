using Xunit;

namespace Program.Tests
{
	public class SmokeTests
	{
		[Fact]
		public void Builds() { Assert.True(true); }
	}
}
