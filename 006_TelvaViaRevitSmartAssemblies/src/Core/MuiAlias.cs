// 006's files name the localization class as Mui.Localization.
global using Mui = Tallenex.Mui;
