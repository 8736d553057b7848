/// <summary>
/// Three dialog answers: Yes is 0, No is 1, Cancel is 2.
/// </summary>
public enum ccDialogResponse
{
    Yes,
    No,
    Cancel
};
