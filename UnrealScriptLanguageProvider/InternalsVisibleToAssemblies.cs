/*
 * Builds constant friend-assembly names, each a simple assembly name followed by one shared public
 * key, in the "Name, PublicKey=..." form that an InternalsVisibleTo attribute accepts for
 * strong-named assemblies.
 */
using System.Runtime.CompilerServices;

class InternalsVisibleToAssemblies
{
    /// <summary>
    /// The leading ", PublicKey=" lets plain concatenation produce the full name, and const
    /// concatenation keeps every result a compile-time constant that attribute arguments can use.
    /// </summary>
    public const string PublicKey = ", PublicKey=" + "0024000004800000940000000602000000240000525341310004000001000100d59f83d9ada99de6f8e4e7767b2fb0124da57c7f0be5683c896f91e3194bdcb55ac5c054c8c23673aebfbbc2c1494c90a5a1b5e00c9d3150e519c1bd77303cb5c635792f6082a6df430ce11c190100e02ede998ce841b750064899bc7370b2908d79c95ffe845838bcfd1826b6bd093ba8356dd19165b1453f160d01c626f5c8";

    public const string IntegrationTestProject = "UnrealScriptLanguageProvider_IntegrationTestProject" + PublicKey;
    public const string UnitTestProject = "UnrealScriptLanguageProvider_UnitTestProject" + PublicKey;
    public const string ResourceLoadUnitTests8 = "ResourceLoadUnitTests.8.0" + PublicKey;
    public const string ResourceLoadUnitTests9 = "ResourceLoadUnitTests.9.0" + PublicKey;
}
