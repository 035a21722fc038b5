-- The one row the site cannot start without: an Admin user (user name admin, password admin123, stored encrypted).
INSERT INTO UserTable (Name, UserName, Password, UserType) VALUES (N'Administrator', N'admin', N'Ml7oFiAloK1XLEuD5BoGwY1UfgmTka/grf6uzfzvCrY=', N'Admin');
