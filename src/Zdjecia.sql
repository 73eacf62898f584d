-- Schemat bazy danych Zdjecia (dbo.Kategorie, dbo.Zdjecia) wg ZdjeciaDataBase.designer.cs
CREATE TABLE [dbo].[Kategorie] (
    [Id] INT NOT NULL PRIMARY KEY,
    [NazwaKategorii] NVARCHAR(255) NOT NULL,
    [NazwaPodkatalogu] NVARCHAR(255) NOT NULL
);

CREATE TABLE [dbo].[Zdjecia] (
    [Id] INT NOT NULL PRIMARY KEY,
    [ŚcieżkaPliku] NTEXT NOT NULL,
    [ŚcieżkaPlikuMiniatury] NTEXT NOT NULL,
    [Kategoria] NVARCHAR(255) NOT NULL,
    [DataUmieszczeniaWZbiorze] DATETIME NOT NULL,
    [Publiczny] BIT NOT NULL,
    [Opis] NTEXT NULL,
    [Szerokość] INT NOT NULL,
    [Wysokość] INT NOT NULL
);

INSERT INTO [dbo].[Kategorie] ([Id], [NazwaKategorii], [NazwaPodkatalogu]) VALUES (1, 'Przyroda', 'przyroda');
INSERT INTO [dbo].[Kategorie] ([Id], [NazwaKategorii], [NazwaPodkatalogu]) VALUES (2, 'Miasta', 'miasta');
INSERT INTO [dbo].[Kategorie] ([Id], [NazwaKategorii], [NazwaPodkatalogu]) VALUES (3, 'Ludzie', 'ludzie');
