-- The game's local tables: items (shop, rewards) and avatars.
CREATE TABLE item (id INTEGER PRIMARY KEY, name TEXT NOT NULL, explain TEXT NOT NULL, sell INTEGER NOT NULL);
CREATE TABLE heads (id INTEGER PRIMARY KEY, des TEXT NOT NULL, day INTEGER NOT NULL);
