-- CalvoVio seed (written for this project): the least data the web service needs to start, loaded by
-- scripts/db-setup.sh after the tables (from the EF model) and functions.sql. Safe to load again.
--
-- One active web-service user, granted security key 241 (IsAllowZalveviaWebService), which
-- UserRepository.GetWebServiceUserLogin checks:
--   e-mail    webservice@example.com
--   password  Zalvevia#2024
--   salt      k8Qz3VwN1pXr7TbY
--   HashedPassword = SiteHelper.CreatePasswordHash("Zalvevia#2024", salt, "SHA1")
--                  = upper-case hex of SHA-1 over UTF-8("Zalvevia#2024" + salt)

-- The access levels of Enumeration.SecuritySettings.
INSERT INTO dbo."SecuritySettings" ("SecuritySettingID", "SecuritySettingName", "CreatedUser", "UpdatedUser", "CreatedAt", "UpdatedAt")
VALUES (1, 'Grant', 1, 1, localtimestamp, localtimestamp),
       (2, 'Deny', 1, 1, localtimestamp, localtimestamp),
       (3, 'Viewonly', 1, 1, localtimestamp, localtimestamp),
       (4, 'Editable', 1, 1, localtimestamp, localtimestamp),
       (5, 'NoAccess', 1, 1, localtimestamp, localtimestamp),
       (6, 'Empty', 1, 1, localtimestamp, localtimestamp)
ON CONFLICT ("SecuritySettingID") DO NOTHING;

-- Security key 241 (Enumeration.SecurityKey.IsAllowZalveviaWebService): no menu entry.
INSERT INTO dbo."SecurityKeys" ("SecurityKeyID", "SecurityKeyName", "SecurityKeyParentID", "GrantDenyFlag", "IsVisible", "IsPublic", "Menu", "NavigationURL", "MenuIcon", "DisplayOrder", "CreatedAt")
VALUES (241, 'IsAllowZalveviaWebService', NULL, true, false, false, 0, NULL, NULL, 241, localtimestamp)
ON CONFLICT ("SecurityKeyID") DO NOTHING;

-- The web-service user.
INSERT INTO dbo."Users" ("UserName", "HashedPassword", "PasswordSaltKey", "CreatedAt", "EmailAddress", "DisplayName",
                         "PasswordResetRequired", "isActive", "ActivationDate", "IsLockedOut", "IsDimensionUser", "IsChatEnable", "IsDeleted")
SELECT 'webservice', '7036B83514228D26006AF7EB2A0837CF7C186B9C', 'k8Qz3VwN1pXr7TbY', localtimestamp, 'webservice@example.com', 'Web service',
       false, true, localtimestamp, false, false, false, false
 WHERE NOT EXISTS (SELECT 1 FROM dbo."Users" WHERE "EmailAddress" = 'webservice@example.com');

-- Grant key 241 to that user.
INSERT INTO dbo."SecurityPermissions" ("SecuritySettingID", "SecurityKeyID", "UserID", "CreatedAt")
SELECT 1, 241, u."UserID", localtimestamp
  FROM dbo."Users" u
 WHERE u."EmailAddress" = 'webservice@example.com'
   AND NOT EXISTS (SELECT 1 FROM dbo."SecurityPermissions" p WHERE p."SecurityKeyID" = 241 AND p."UserID" = u."UserID");

-- Explicit ids were given above: move the identity sequences past them.
SELECT setval(pg_get_serial_sequence('dbo."SecuritySettings"', 'SecuritySettingID'), (SELECT max("SecuritySettingID") FROM dbo."SecuritySettings"));
SELECT setval(pg_get_serial_sequence('dbo."SecurityKeys"', 'SecurityKeyID'), (SELECT max("SecurityKeyID") FROM dbo."SecurityKeys"));
