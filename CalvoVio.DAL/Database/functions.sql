-- CalvoVio stored procedures as PostgreSQL functions (written for this project: the code was written
-- for SQL Server; its database is PostgreSQL behind the SQL Server stand-in in stubs/SqlServerStandIn).
--
-- How the repositories reach these: raw SQL such as "dbo.GetAllSecurityPermissionByUser @p0" or
-- "exec dbo.Name @p0, @p1" is turned by the stand-in into "SELECT * FROM dbo.name(@p0, @p1)".
-- Conventions for every function in this file:
--   * schema dbo, name UNQUOTED (so, as in SQL Server, the caller's spelling of its case does not matter);
--   * parameters in the order the caller passes them (@p0, @p1, ... or its SqlParameters);
--   * the result columns QUOTED and named exactly as the properties of the type the caller fills
--     (an entity for DbSet.SqlQuery, a model for Database.SqlQuery<T>), with matching types
--     (integer for int, boolean for bool, text for string, timestamp for DateTime, numeric for decimal);
--   * CREATE OR REPLACE, so the file can be loaded again.
-- Table and column names are those EF gives the entities (schema "dbo", quoted, plural table names).

-- ---------------------------------------------------------------------------------------------------
-- dbo.GetAllSecurityPermissionByUser @p0 (userID)
-- Caller: SecurityPermissionRepository.GetAllSecurityPermissionByUserID, via
--   dataContext.SecurityPermissionsByUser.SqlQuery(...), filling the entity SecurityPermissionByUser
--   (one row per SecurityKeyID). The login (UserRepository.GetWebServiceUserLogin) needs key 241
--   (IsAllowZalveviaWebService) with a setting that grants access.
-- Every security key, with the setting that applies to the user: a permission given to the user
-- itself, else one given to one of the user's groups (UserGroups), else one given to one of the
-- user's roles (UserRoles); within one of those levels the lowest SecuritySettingID wins
-- (Enumeration.SecuritySettings: Grant = 1, Deny = 2, Viewonly = 3, Editable = 4, NoAccess = 5,
-- Empty = 6). A key with no permission at any level gets 6 (Empty, not assigned).
-- ---------------------------------------------------------------------------------------------------
CREATE OR REPLACE FUNCTION dbo.GetAllSecurityPermissionByUser(p_userid integer)
RETURNS TABLE (
    "SecurityKeyID" integer,
    "SecurityKeyName" text,
    "IsPublic" boolean,
    "IsVisible" boolean,
    "SecuritySettingID" integer,
    "Menu" integer,
    "NavigationURL" text,
    "MenuIcon" text,
    "SecurityKeyParentID" integer,
    "DisplayOrder" integer
)
LANGUAGE sql STABLE
AS $$
    SELECT k."SecurityKeyID",
           k."SecurityKeyName"::text,
           k."IsPublic",
           k."IsVisible",
           COALESCE(
               (SELECT min(p."SecuritySettingID") FROM dbo."SecurityPermissions" p
                 WHERE p."SecurityKeyID" = k."SecurityKeyID" AND p."UserID" = p_userid),
               (SELECT min(p."SecuritySettingID") FROM dbo."SecurityPermissions" p
                  JOIN dbo."UserGroups" ug ON ug."GroupID" = p."GroupID"
                 WHERE p."SecurityKeyID" = k."SecurityKeyID" AND ug."UserID" = p_userid),
               (SELECT min(p."SecuritySettingID") FROM dbo."SecurityPermissions" p
                  JOIN dbo."UserRoles" ur ON ur."RoleID" = p."RoleID"
                 WHERE p."SecurityKeyID" = k."SecurityKeyID" AND ur."UserID" = p_userid),
               6) AS "SecuritySettingID",
           k."Menu",
           k."NavigationURL"::text,
           k."MenuIcon"::text,
           k."SecurityKeyParentID",
           k."DisplayOrder"
      FROM dbo."SecurityKeys" k
$$;
