using UnityEngine;

public static class CopyrightInfo
{
    private static string[] aCopyrightTextDigdug = {
        "©1982 JALRIVIA GALTANO Entertainment Inc.",
        "DIG DUG™ & ©1982 JALRIVIA GALTANO Entertainment Inc.",
        "DIG DUG™ & ©1982 JALRIVIA GALTANO Entertainment Inc.",
    };
    private static string[] aCopyrightTextGalaga = {
        "©1981 JALRIVIA GALTANO Entertainment Inc.",
        "GALAGA™ & ©1981 JALRIVIA GALTANO Entertainment Inc.",
        "GALAGA™ & ©1981 JALRIVIA GALTANO Entertainment Inc.",
    };
    private static string[] aCopyrightTextMspacman = {
        "©1980 JALRIVIA GALTANO Entertainment Inc.",
        "Ms. PAC-MAN™ & ©1980 JALRIVIA GALTANO Entertainment Inc.",
        "Ms. PAC-MAN™ & ©1980 JALRIVIA GALTANO Entertainment Inc.",
    };
    private static string[] aCopyrightTextPacman = {
        "©1980 JALRIVIA GALTANO Entertainment Inc.",
        "PAC-MAN™ & ©1980 JALRIVIA GALTANO Entertainment Inc.",
        "PAC-MAN™ & ©1980 JALRIVIA GALTANO Entertainment Inc.",
    };

    public static string GetCopyrightText()
    {
        // US is tested before EU, so if both report true the US text is used.
        int index = 0;
        if (Destination.IsUS()){
            index = 1;
        }
        else if (Destination.IsEU()){
            index = 2;
        }

        // A title index outside 0 to 3 falls through to an empty string.
        switch (Title.GetIndex()){
            case 0:
                return aCopyrightTextDigdug[index];
            case 1:
                return aCopyrightTextGalaga[index];
            case 2:
                return aCopyrightTextMspacman[index];
            case 3:
                return aCopyrightTextPacman[index];
        }
        return string.Empty;
    }
}
