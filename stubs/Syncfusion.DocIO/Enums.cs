// Stand-in for Syncfusion DocIO (Syncfusion.DocIO.DLS): the enumerations the report code passes,
// each with the members it uses (and the plain default where a value needs one).
namespace Syncfusion.DocIO.DLS
{
    /// <summary>The line of a table or cell border. Single is the default of a new table.</summary>
    public enum BorderStyle
    {
        None,
        Single,
        Hairline,
        Cleared
    }

    public enum BreakType
    {
        LineBreak,
        PageBreak
    }

    /// <summary>
    /// Horizontal merging: a Start cell takes in the Continue cells that follow it in its row.
    /// </summary>
    public enum CellMerge
    {
        None,
        Start,
        Continue
    }

    /// <summary>Page number fields: FieldPage is PAGE, FieldSectionPages is SECTIONPAGES.</summary>
    public enum FieldType
    {
        FieldPage,
        FieldSectionPages
    }

    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }

    public enum PageOrientation
    {
        Portrait,
        Landscape
    }

    public enum SubSuperScript
    {
        None,
        SubScript
    }
}
