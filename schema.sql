-- The database that the game's connection strings name; load it as root: mariadb < schema.sql
CREATE DATABASE IF NOT EXISTS pongplayerdatabase;
USE pongplayerdatabase;
-- A saved game: positions are "x,y,z" text.
CREATE TABLE IF NOT EXISTS positions (playerName VARCHAR(255), playerPosition VARCHAR(255), enemyPosition VARCHAR(255), ballPosition VARCHAR(255), playerScore INT, enemyScore INT);
-- The leaderboard.
CREATE TABLE IF NOT EXISTS players (player_username VARCHAR(255), player_score INT);
CREATE USER IF NOT EXISTS 'ponguser'@'localhost' IDENTIFIED BY 'YOUR_PASSWORD';
GRANT ALL ON pongplayerdatabase.* TO 'ponguser'@'localhost';
