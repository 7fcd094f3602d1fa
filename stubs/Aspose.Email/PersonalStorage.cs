// Stand-in for Aspose.Email.Storage.Pst (a paid library that NuGet here doesn't serve):
// the forms only declare fields of these types, so they are empty.
namespace Aspose.Email.Storage.Pst
{
    public class PersonalStorage
    {
    }

    public class FolderInfo
    {
    }
}
