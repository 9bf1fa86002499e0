-- Creates the question bank's database the first time the site opens it.
CREATE TABLE Questions (
    p_id INTEGER PRIMARY KEY AUTOINCREMENT,
    p_title TEXT NOT NULL DEFAULT '',
    p_Content TEXT NOT NULL DEFAULT '',
    p_Class INTEGER NOT NULL DEFAULT 0,
    p_Type INTEGER NOT NULL DEFAULT 0,
    p_Difficulty INTEGER NOT NULL DEFAULT 0,
    p_Order INTEGER NOT NULL DEFAULT 0,
    Paper_Id INTEGER NOT NULL DEFAULT 0,
    p_Answer TEXT NOT NULL DEFAULT '',
    p_Knowledge INTEGER NOT NULL DEFAULT 0,
    p_Inputer TEXT,
    p_CreateTime DATETIME,
    p_Views INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE Questions_Type (T_Id INTEGER PRIMARY KEY AUTOINCREMENT, T_Name TEXT NOT NULL);
-- C_ClassId is the parent category's C_id, 0 at the top.
CREATE TABLE Questions_Class (C_id INTEGER PRIMARY KEY AUTOINCREMENT, C_ClassName TEXT NOT NULL, C_ClassId INTEGER NOT NULL DEFAULT 0);
-- C_id is the category that the knowledge point belongs to.
CREATE TABLE Questions_Knowledge (K_id INTEGER PRIMARY KEY AUTOINCREMENT, K_name TEXT NOT NULL, C_id INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Papers_System (Id INTEGER PRIMARY KEY AUTOINCREMENT, P_name TEXT NOT NULL, P_type INTEGER NOT NULL DEFAULT 0);
-- AdminPassword is the SHA-256 of the password, in lower-case hex.
CREATE TABLE Admin (AdminName TEXT PRIMARY KEY, AdminPassword TEXT NOT NULL);
INSERT INTO Admin VALUES ('admin', 'aaffebecec560fec66e75f24062224ffa4e07696d2ae9a1fee3707c3f8fd9373');
