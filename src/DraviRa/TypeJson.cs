/*
 * Names two kinds of JSON content: project info and build parameters.
 */
namespace DraviRa
{
    public enum TypeJson
    {
        ProjectInfo,
        BuildParams
    }

}
